// Stand-in for the social SDK's result types (not the SDK itself): the result classes behind the
// src/Facebook interfaces, and the types those interfaces name (AccessToken, ResultContainer, the handler interfaces).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook.Unity
{
	internal interface IFacebookCallbackHandler { }

	internal interface IFacebookResultHandler { }

	public class AccessToken
	{
		public AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
		{
			TokenString = tokenString;
			UserId = userId;
			Permissions = permissions;
		}
		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }
	}

	// A raw JSON answer and its top level as plain objects (Dictionary, List, string, bool, long, double).
	public class ResultContainer
	{
		public ResultContainer(string rawResult)
		{
			RawResult = rawResult;
			ResultDictionary = rawResult == null ? null : Plain(JsonNode.Parse(rawResult)) as IDictionary<string, object>;
		}
		public string RawResult { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }

		internal static object Plain(JsonNode node)
		{
			if (node is JsonObject o) return o.ToDictionary(p => p.Key, p => Plain(p.Value));
			if (node is JsonArray a) return a.Select(Plain).ToList();
			if (node == null) return null;
			JsonValue v = node.AsValue();
			switch (v.GetValueKind()) {
				case JsonValueKind.String: return v.GetValue<string>();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return v.TryGetValue(out long l) ? (object)l : v.GetValue<double>();
			}
		}
	}

	public class ResultBase : IResult
	{
		public ResultBase(string rawResult, string error = null, bool cancelled = false)
		{
			RawResult = rawResult;
			Error = error;
			Cancelled = cancelled;
		}
		public string Error { get; private set; }
		public string RawResult { get; private set; }
		public bool Cancelled { get; private set; }
		public IDictionary<string, object> ResultDictionary { get { return new ResultContainer(RawResult).ResultDictionary; } }
	}

	public class GraphResult : ResultBase, IGraphResult
	{
		public GraphResult(string rawResult, string error = null) : base(rawResult, error) { }
		public IList<object> ResultList { get { return RawResult == null ? null : ResultContainer.Plain(JsonNode.Parse(RawResult)) as IList<object>; } }
		/// <summary>
		/// Always null in this stub, whereas the SDK's GraphResult carries the downloaded image as
		/// Texture when a Graph call returns a picture.
		/// </summary>
		public Texture2D Texture { get { return null; } } // answers are JSON documents: a picture comes as a URL document
	}

	public class LoginResult : ResultBase, ILoginResult
	{
		public LoginResult(string rawResult, AccessToken token, bool cancelled = false) : base(rawResult, null, cancelled) { AccessToken = token; }
		public AccessToken AccessToken { get; private set; }
	}

	public class AppRequestResult : ResultBase, IAppRequestResult
	{
		public AppRequestResult(string rawResult, string requestId, IEnumerable<string> to) : base(rawResult) { RequestID = requestId; To = to; }
		public string RequestID { get; private set; }
		public IEnumerable<string> To { get; private set; }
	}

	public class ShareResult : ResultBase, IShareResult
	{
		public ShareResult(string rawResult, string postId) : base(rawResult) { PostId = postId; }
		public string PostId { get; private set; }
	}
}
