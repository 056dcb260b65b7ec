// Stand-in for the vendor licence library (Ellemex.License): the company text interface.
namespace Ellemex.License
{
    /// <summary>
    /// Gives company related texts.
    /// </summary>
    public interface ICompanyData
    {
        /// <summary>
        /// Returns the company related text with the given id.
        /// </summary>
        string GetCompanyRelatedString(EllemexCompanyStringID id);
    }
}
