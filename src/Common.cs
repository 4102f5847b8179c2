
/// <summary>
/// Zero padding to a fixed width, as GlobalVar.int2String000 does for three digits, e.g.
/// int2String0000(42) gives "0042". A longer number is returned whole.
/// </summary>
public class Common {

	public static string int2String00(int num) {
		return num.ToString().PadLeft(2, '0');
	}

	public static string int2String0000(int num) {
		return num.ToString().PadLeft(4, '0');
	}

	public static string int2String000000(int num) {
		return num.ToString().PadLeft(6, '0');
	}
}
