using System.Windows.Media;

namespace BackItUp.Infrastructure.Interface
{
    /// <summary>
    /// 视图接口
    /// </summary>
    public interface IViewInfo
    {
        /// <summary>
        /// VIEW的名称
        /// </summary>
        string ViewName { get; }

        /// <summary>
        /// VIEW的描述
        /// </summary>
        string ViewDescripton { get; }

        /// <summary>
        /// VIEW的图标
        /// </summary>
        ImageSource Icon { get; }
    }
}
