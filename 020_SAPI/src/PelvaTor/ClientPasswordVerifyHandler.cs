namespace PelvaTor
{
    /// <summary>
    /// delegate for OnClientPasswordVerify event
    /// </summary>
    /// <param name="clientName"></param>
    /// <param name="clientPassword"></param>
    /// <returns></returns>
    public delegate bool ClientPasswordVerifyHandler(string clientName, out string clientPassword);
}
