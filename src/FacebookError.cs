//Facebook Error
public enum FacebookError{
	/// <summary>
	/// InternetConnection is 0, so a defaulted field reads as a connection error.
	/// </summary>
	InternetConnection,
	Cancelled,
	NoPermission
}
