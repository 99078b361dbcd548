/*
 * Adds a button that refreshes the current mobile access token and hands the outcome to
 * HandleResult.
 */
namespace Facebook.Unity.Example
{
    internal class AccessTokenMenu : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Refresh Access Token"))
            {
                FB.Mobile.RefreshCurrentAccessToken(this.HandleResult);
            }
        }
    }
}
