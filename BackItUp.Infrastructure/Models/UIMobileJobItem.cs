/*
 * Job list row for mobile jobs: keeps the base row's behaviour and only sets the mobile icon.
 */
using BIUCore.Models;
using Utilities.Common;
using BackItUp.Infrastructure.Extensions;

namespace BackItUp.Infrastructure.Models
{
    public class UIMobileJobItem : UIJobItem
    {
        public UIMobileJobItem(Job job) : base(job)
        {
            Icon = ResourceProvider.LoadImageSource("IMG_JOBLIST_MOBILE");
        }         
    }
}
