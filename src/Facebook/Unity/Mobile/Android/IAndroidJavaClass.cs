/*
 * Abstracts static method calls, with or without a return value, on an Android Java class.
 */
namespace Facebook.Unity.Mobile.Android{
	internal interface IAndroidJavaClass{
		T CallStatic<T>(string methodName);
		void CallStatic(string methodName, params object[] args);
	}
}
