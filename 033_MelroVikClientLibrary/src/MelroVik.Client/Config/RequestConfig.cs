namespace MelroVik.Client.Config
{
    public class RequestConfig
    {
        public int RetryCount { get; set; } = 3;
        public double RetryBase { get; set; } = 2;
    }
}
