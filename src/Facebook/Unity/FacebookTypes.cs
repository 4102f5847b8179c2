/*
 * Declares the callback delegates, the platform and request enums, and the result interfaces used
 * by the Facebook code. Every result interface extends IResult, which carries an error string, a
 * parsed dictionary, the raw text and a cancel flag. Each sub-interface adds the fields that one
 * kind of call returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity{
	/// <summary>
	/// Because of the constraint, a callback can only be typed to IResult or one of the interfaces
	/// that extend it.
	/// </summary>
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void InitDelegate();

	internal enum FacebookUnityPlatform{
		Unknown,
		Android,
		IOS,
		WebGL,
		WebPlayer
	}

	public enum HttpMethod{
		GET,
		POST,
		DELETE
	}

	public enum OGActionType{
		SEND,
		ASKFOR,
		TURN
	}

	public enum ShareDialogMode{
		AUTOMATIC,
		NATIVE,
		WEB,
		FEED
	}

	public interface IResult{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	/// <summary>
	/// The internal result adds a CallbackId on top of IResult.
	/// </summary>
	internal interface IInternalResult : IResult{
		string CallbackId { get; }
	}

	public interface IAccessTokenRefreshResult : IResult{
		AccessToken AccessToken { get; }
	}

	public interface IAppLinkResult : IResult{
		string Url { get; }
		string TargetUrl { get; }
		string Ref { get; }
		IDictionary<string, object> Extras { get; }
	}

	public interface IAppRequestResult : IResult{
		string RequestID { get; }
		IEnumerable<string> To { get; }
	}

	public interface IGraphResult : IResult{
		IList<object> ResultList { get; }
		Texture2D Texture { get; }
	}

	public interface IGroupCreateResult : IResult{
		string GroupId { get; }
	}

	public interface ILoginResult : IResult{
		AccessToken AccessToken { get; }
	}

	public interface IPayResult : IResult{
		long ErrorCode { get; }
	}

	public interface IShareResult : IResult{
		string PostId { get; }
	}
}
