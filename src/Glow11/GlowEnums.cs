/*
 * Declares the blend, blur and resolution options for the glow effect. Half is 2 and Quarter is 4
 * in both resolution enums.
 */
namespace Glow11{
	public enum BlendMode{
		Additive = 0,
		Screen = 1
	}

	public enum BlurMode{
		Default = 0,
		Advanced = 5,
		HighQuality = 10,
		UnityBlur = 100
	}

	public enum DownsampleBlendMode{
		Additive = 0,
		Screen = 1,
		Max = 100
	}

	public enum DownsampleResolution{
		Half = 2,
		Quarter = 4
	}

	public enum Resolution{
		Full = 1,
		Half = 2,
		Quarter = 4
	}
}
