namespace NationalInstruments.LicenseManagement.LicenseManager
{
    /// <summary>
    /// Factory of IFrmMainAdapter instances
    /// </summary>
    internal interface IFrmMainAdapterFactory
    {
        /// <summary>
        /// Creates an instance of IFrmMainAdapter
        /// </summary>
        /// <returns>New instance of IFrmMainAdapter</returns>
        IFrmMainAdapter Create();
    }
}
