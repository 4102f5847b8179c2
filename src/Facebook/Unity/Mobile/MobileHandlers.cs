/*
 * Declares the mobile-only completions for app invites, deferred app links and token refresh. They
 * come in two forms: one takes the raw message string and the other takes a ResultContainer.
 */
namespace Facebook.Unity.Mobile{
	internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler{
		void OnAppInviteComplete(string message);
		void OnFetchDeferredAppLinkComplete(string message);
		void OnRefreshCurrentAccessTokenComplete(string message);
	}

	internal interface IMobileFacebookResultHandler : IFacebookResultHandler{
		void OnAppInviteComplete(ResultContainer resultContainer);
		void OnFetchDeferredAppLinkComplete(ResultContainer resultContainer);
		void OnRefreshCurrentAccessTokenComplete(ResultContainer resultContainer);
	}
}
