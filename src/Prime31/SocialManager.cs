/*
 * Gives callers Twitter init, login, status and posting methods, plus handlers for login, request
 * and tweet-sheet events. Every method body here is empty, and the login check returns false.
 */
using UnityEngine;

namespace Prime31
{
    public class SocialManager : MonoBehaviour
    {
        private bool isLoginRequestSent = false;
        private bool isTwitterLogInRequestSent = false;
        private bool isTweetPopUpShown = false;
        // Use this for initialization
        void Start()
        {

        }
        // Update is called once per frame
        void Update()
        {

        }


        void OnEnable()
        {
        }


        void OnDisable()
        {
        }


        #region Twitter-->...

        void loginSucceeded(string username)
        {
            
        }


        void twitterInitializedEvent()
        {
        }


        void loginFailed(string error)
        {

        }


        void requestDidFailEvent(string error)
        {

        }


        void requestDidFinishEvent(object result)
        {
        }



        void tweetSheetCompletedEvent(bool didSucceed)
        {
        }


        #endregion



        public void TwitterInit()
        {

        }
        public void TwitterLogin()
        { 

        }


        /// <summary>
        /// Callers that check login first always take the not-logged-in path, because this returns
        /// a constant false.
        /// </summary>
        public bool TwitterIsLogedIn()
        {
            return false;

        }

        public void TwitterPostStatus(string status)
        {

        }
    }

}
