/*
 * Carries the context of one guide tracking event: four operation levels, a screen, an error code
 * and two messages, all freely settable. An object is built empty, from explicit values, or as a
 * copy of any IEllemexGuideTracking through CreateFrom.
 */
using BackItUp.Infrastructure.Interface;
using BackItUp.NLogger;

namespace BackItUp.Infrastructure.Models
{
    /// <summary>
    /// use to fill parameters when use ellemex guide tracking of some feature.
    /// </summary>
    public class EllemexGuideTracking : IEllemexGuideTracking
    {
        public int ContextError
        {
            get;
            set;
        }

        public int ContextOperationLevelFour
        {
            get;
            set;
        }

        public int ContextOperationLevelOne
        {
            get;
            set;
        }

        public int ContextOperationLevelThree
        {
            get;
            set;
        }

        public int ContextOperationLevelTwo
        {
            get;
            set;
        }

        public int ContextScreen
        {
            get;
            set;
        }

        public string ErrorMessage
        {
            get;
            set;
        }

        public string ExtraMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Init with nothing
        /// </summary>
        public EllemexGuideTracking()
        {
        }

        /// <summary>
        /// Init with specified parameters.
        /// </summary>
        /// <param name="level1"></param>
        /// <param name="level2"></param>
        /// <param name="level3"></param>
        /// <param name="level4"></param>
        /// <param name="screen"></param>
        /// <param name="error"></param>
        /// <param name="extraMsg"></param>
        /// <param name="errorMsg"></param>
        public EllemexGuideTracking(int level1, int level2, int level3, int level4, int screen = 0, int error = 0, string extraMsg = "", string errorMsg = "")
        {
            // Screen and error default to 0 and both messages to empty strings. So (1, 2, 3, 4)
            // gives levels 1 to 4, screen 0, error 0 and two empty strings.
            this.ContextOperationLevelOne = level1;
            this.ContextOperationLevelTwo = level2;
            this.ContextOperationLevelThree = level3;
            this.ContextOperationLevelFour = level4;
            this.ContextScreen = screen;
            this.ContextError = error;
            this.ExtraMessage = extraMsg;
            this.ErrorMessage = errorMsg;
        }

        public static IEllemexGuideTracking CreateFrom(IEllemexGuideTracking iEllemexGuideTracking)
        {
            // A null source gives an empty object. Its numbers are 0 and its messages null, not
            // the empty strings the other constructor uses.
            if (iEllemexGuideTracking == null)
            {
                return new EllemexGuideTracking();
            }

            // Copies all eight values into a new object, so later changes to the copy's properties
            // leave the source unchanged.
            EllemexGuideTracking ellemexGuideTracking = new EllemexGuideTracking();
            ellemexGuideTracking.ContextError = iEllemexGuideTracking.ContextError;
            ellemexGuideTracking.ContextOperationLevelFour = iEllemexGuideTracking.ContextOperationLevelFour;
            ellemexGuideTracking.ContextOperationLevelThree = iEllemexGuideTracking.ContextOperationLevelThree;
            ellemexGuideTracking.ContextOperationLevelTwo = iEllemexGuideTracking.ContextOperationLevelTwo;
            ellemexGuideTracking.ContextOperationLevelOne = iEllemexGuideTracking.ContextOperationLevelOne;
            ellemexGuideTracking.ContextScreen = iEllemexGuideTracking.ContextScreen;
            ellemexGuideTracking.ErrorMessage = iEllemexGuideTracking.ErrorMessage;
            ellemexGuideTracking.ExtraMessage = iEllemexGuideTracking.ExtraMessage;
            return ellemexGuideTracking;
        }
    }
}
