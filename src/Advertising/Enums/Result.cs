namespace Advertising.Enums
{

    /// <summary>
    /// Result of an advertisement request.
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Success, value 0, is the only result VideoADS treats as a loaded advert.
        /// </summary>
        Success = 0,
        NoInternet = 1,
        NoAdvertise = 2,
        Fail = 3,
        GlobalError = 4
    }
}
