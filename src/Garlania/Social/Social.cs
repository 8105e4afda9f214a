using System;

namespace Garlania.Social
{
    /// <summary>
    /// The platform's social sign-in for achievements, through the ISocial given to SocialInit.
    /// With none given (a login that does not pass the platform's init) it answers not signed in.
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
            return social != null && social.IsAuthenticated();
        }

        public void Authenticate(Action<bool> onAuthenticate)
        {
            if (social == null)
            {
                onAuthenticate(false);
                return;
            }
            social.Authenticate(onAuthenticate);
        }
    }
}
