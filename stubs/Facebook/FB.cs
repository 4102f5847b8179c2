// Stand-in for the social SDK's FB entry point (not the SDK or the social network). Callbacks run at once.
// Login: the granted permissions are kept in <data>/social-permissions.txt (one a line; the file exists = logged in);
// GAME_SOCIAL_CANCEL=true makes the player cancel the login.
// Graph: <server>/graph.json, one JSON object mapping a path ("/me/friends") to its document; the user seeds it.
// GET answers the document at the path (query string dropped, "fields=a,b" keeps those top-level fields) or an error;
// POST stores the posted fields at the path (a file as "(N bytes)") and answers {"success":true}; /me/permissions comes from the granted
// permissions; FeedShare adds its post to "/me/feed" {"data":[...]}. Each call writes a "social: ..." line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using AndroidPlugin;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static string AppId { get { return "1000000000001"; } }

		static string PermissionFile { get { return Path.Combine(StandIn.DataDir, "social-permissions.txt"); } }
		static string GraphFile { get { return Path.Combine(StandIn.ServerDir, "graph.json"); } }

		public static bool IsLoggedIn { get { return File.Exists(PermissionFile); } }

		static List<string> Granted()
		{
			return IsLoggedIn ? File.ReadAllLines(PermissionFile).Where(l => l.Trim() != "").ToList() : new List<string>();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn("read", permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn("publish", permissions, callback);
		}

		static void LogIn(string kind, IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			List<string> asked = permissions == null ? new List<string>() : permissions.ToList();
			LoginResult result;
			if (StandIn.Flag("GAME_SOCIAL_CANCEL")) {
				StandIn.Say("social: login cancelled");
				result = new LoginResult("{\"cancelled\":true}", null, true);
			} else {
				List<string> granted = Granted().Union(asked).ToList();
				StandIn.Save(PermissionFile, string.Join("\n", granted) + "\n");
				StandIn.Say("social: login " + kind + " " + string.Join(",", asked));
				string userId = (Graph()["/me"] as JsonObject)?["id"]?.ToString() ?? "0";
				JsonObject raw = new JsonObject { ["access_token"] = "stand-in-token", ["user_id"] = userId, ["granted_permissions"] = string.Join(",", granted) };
				result = new LoginResult(raw.ToJsonString(), new AccessToken("stand-in-token", userId, granted));
			}
			if (callback != null) callback(result);
		}

		static JsonObject Graph()
		{
			return (File.Exists(GraphFile) ? JsonNode.Parse(File.ReadAllText(GraphFile)) as JsonObject : null) ?? new JsonObject();
		}

		static void SaveGraph(JsonObject graph)
		{
			StandIn.Save(GraphFile, graph.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		// formData: a Dictionary<string, string> or a WWWForm (one parameter, so the callers' plain null is not ambiguous).
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, object formData = null)
		{
			string[] parts = query.Trim().Split(new[] { '?' }, 2);
			string path = "/" + parts[0].Trim().Trim('/');
			StandIn.Say("social: " + method + " " + path);
			GraphResult result;
			JsonObject graph = Graph();
			if (!IsLoggedIn) {
				result = Error("not logged in");
			} else if (method == HttpMethod.POST) {
				JsonObject fields = new JsonObject();
				IDictionary<string, string> posted = formData is WWWForm form ? form.fields : formData as IDictionary<string, string>;
				if (posted != null) foreach (KeyValuePair<string, string> kv in posted) fields[kv.Key] = kv.Value;
				if (formData is WWWForm withFiles) foreach (KeyValuePair<string, byte[]> kv in withFiles.files) fields[kv.Key] = "(" + kv.Value.Length + " bytes)";
				graph[path] = fields;
				SaveGraph(graph);
				result = new GraphResult("{\"success\":true}");
			} else if (path == "/me/permissions") {
				JsonArray data = new JsonArray(Granted().Select(p => (JsonNode)new JsonObject { ["permission"] = p, ["status"] = "granted" }).ToArray());
				result = new GraphResult(new JsonObject { ["data"] = data }.ToJsonString());
			} else if (graph[path] == null) {
				result = Error("no document at " + path);
			} else {
				JsonNode doc = graph[path];
				string fieldList = parts.Length > 1 ? parts[1].Split('&').Where(p => p.StartsWith("fields=")).Select(p => p.Substring(7)).FirstOrDefault() : null;
				if (fieldList != null && doc is JsonObject whole) {
					JsonObject kept = new JsonObject();
					foreach (string f in fieldList.Split(',')) if (whole[f] != null) kept[f] = whole[f].DeepClone();
					doc = kept;
				}
				result = new GraphResult(doc.ToJsonString());
			}
			if (callback != null) callback(result);
		}

		static GraphResult Error(string message)
		{
			return new GraphResult(new JsonObject { ["error"] = new JsonObject { ["message"] = message } }.ToJsonString(), message);
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
			int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			string id = Guid.NewGuid().ToString("N");
			List<string> recipients = to == null ? new List<string>() : to.ToList();
			StandIn.Say("social: app request " + title);
			JsonObject raw = new JsonObject { ["request"] = id, ["to"] = new JsonArray(recipients.Select(r => (JsonNode)r).ToArray()) };
			if (callback != null) callback(new AppRequestResult(raw.ToJsonString(), id, recipients));
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "",
			Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			string id = Guid.NewGuid().ToString("N");
			StandIn.Say("social: feed " + link);
			JsonObject graph = Graph();
			JsonObject feed = graph["/me/feed"] as JsonObject ?? new JsonObject();
			JsonArray posts = feed["data"] as JsonArray ?? new JsonArray();
			posts.Add(new JsonObject { ["id"] = id, ["to"] = toId, ["link"] = link?.ToString(), ["name"] = linkName, ["caption"] = linkCaption,
				["description"] = linkDescription, ["picture"] = picture?.ToString(), ["source"] = mediaSource });
			feed["data"] = posts;
			graph["/me/feed"] = feed;
			SaveGraph(graph);
			if (callback != null) callback(new ShareResult(new JsonObject { ["post_id"] = id }.ToJsonString(), id));
		}
	}
}
