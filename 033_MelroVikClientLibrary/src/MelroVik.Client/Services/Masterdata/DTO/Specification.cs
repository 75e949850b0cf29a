namespace MelroVik.Client.Services.Masterdata.DTO
{
    // Swiss Payment Standards der Bank (SPS2019, SPS2020, SPS2022)
    public enum Specification
    {
        SPS2019,
        SPS2020,
        SPS2022,
    }

    public enum SepaDirectDebitSpecification
    {
        SPS2019,
        SPS2020,
        SPS2022,
    }

    public class InstantPaymentSettings
    {
        public bool Supported { get; set; }
        public bool BatchBookingSupported { get; set; }
        public decimal AmountLimit { get; set; }
        public bool UseItp { get; set; }
    }
}
