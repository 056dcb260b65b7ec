/*
 * Lets an object say, and have set, whether back and forward moves are allowed.
 */
namespace BackItUp.Infrastructure.Interface
{
    /// <summary>
    /// 实现该接口的类，可以转到前一步或者后一步
    /// </summary>
    public interface INavigationExtension
    {
        bool CanGoBack { get; set; }
        bool CanGoForward { get; set; }
    }
}
