// Stand-in for the play services' signed-in user (Social.localUser): signing in always succeeds.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: signed in");
            callback(true);
        }
    }
}
