namespace BackItUp.Infrastructure.Interface
{
    /// <summary>
    /// EllemexGuide Tracking接口
    /// </summary>
    public interface IEllemexGuideTracking
    {
        /// <summary>
        /// operationlevelone
        /// </summary>
        int ContextOperationLevelOne { get; }

        /// <summary>
        /// operationleveltwo
        /// </summary>
        int ContextOperationLevelTwo { get; }

        /// <summary>
        /// operationlevelthree
        /// </summary>
        int ContextOperationLevelThree { get; }

        /// <summary>
        /// operationlevelfour
        /// </summary>
        int ContextOperationLevelFour { get; }

        /// <summary>
        /// contextscreen
        /// </summary>
        int ContextScreen { get; }

        /// <summary>
        /// contexterror
        /// </summary>
        int ContextError { get; }

        /// <summary>
        /// 额外信息
        /// </summary>
        string ExtraMessage { get; }

        /// <summary>
        /// 错误信息
        /// </summary>
        string ErrorMessage { get; }
    }
}
