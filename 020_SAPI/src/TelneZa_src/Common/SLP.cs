/*
 * Holds six public fields whose values ToString joins into one pipe-separated line.
 */
using IxtaVik;

namespace DradaVel
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SLP
    {
        #region data 

        public string server;
        public string login;
        public string passKey;
        public string certThumbprint;
        public bool   useSSL;
        public bool   isSysLogin;

        #endregion 

        #region methods 
        
        public override string ToString()
        {
            // Fields appear in declaration order, null strings print as empty text and bools as
            // True or False, e.g. host|user||ab12|True|False.
            return string.Format("{0}|{1}|{2}|{3}|{4}|{5}", server, login, passKey, certThumbprint, useSSL, isSysLogin);
        }

        #endregion 
    }
}
