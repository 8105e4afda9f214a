using System;

namespace Garlania.Social
{
    /// <summary>
    /// The platform's social sign-in for achievements, through the ISocial given to SocialInit.
    /// </summary>
    public class Social
    {
        private ISocial social = null;

        public void SocialInit(ISocial obj)
        {
            social = obj;
        }

        public bool IsAuthenticated()
        {
            return social.IsAuthenticated();
        }

        public void Authenticate(Action<bool> onAuthenticate)
        {
            social.Authenticate(onAuthenticate);
        }
    }
}
