// Stand-in for the backup engine (NBEngineLib): the properties of a job read from a job file.
using System.Collections.Generic;

namespace NBEngineLib
{
    public enum NB_JOBDATA_PROPERTY_TYPE
    {
        NB_JOBDATA_PROPERTY_PASSWORD,
        NB_JOBDATA_PROPERTY_IS_PASSWORD_VALID
    }

    public class NBJobData
    {
        private readonly string filePassword;
        private readonly Dictionary<NB_JOBDATA_PROPERTY_TYPE, string> properties = new Dictionary<NB_JOBDATA_PROPERTY_TYPE, string>();

        public NBJobData(string filePassword)
        {
            this.filePassword = filePassword;
        }

        public void SetProperty(NB_JOBDATA_PROPERTY_TYPE type, string value)
        {
            properties[type] = value;
        }

        /// <summary>
        /// IS_PASSWORD_VALID tells whether the password set matches the job file's password.
        /// </summary>
        public bool GetProperty(NB_JOBDATA_PROPERTY_TYPE type)
        {
            string password;
            return type == NB_JOBDATA_PROPERTY_TYPE.NB_JOBDATA_PROPERTY_IS_PASSWORD_VALID
                && properties.TryGetValue(NB_JOBDATA_PROPERTY_TYPE.NB_JOBDATA_PROPERTY_PASSWORD, out password)
                && password == filePassword;
        }
    }
}
