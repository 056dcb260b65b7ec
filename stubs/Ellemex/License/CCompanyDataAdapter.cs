// Stand-in for the vendor licence library (Ellemex.License): holds no company texts.
namespace Ellemex.License
{
    /// <summary>
    /// Company text adapter. The stand-in has no texts.
    /// </summary>
    public class CCompanyDataAdapter : ICompanyData
    {
        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string GetCompanyRelatedString(EllemexCompanyStringID id)
        {
            return string.Empty;
        }
    }
}
