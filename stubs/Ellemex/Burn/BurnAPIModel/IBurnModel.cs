// Stand-in for the vendor burn library (Ellemex.Framework.Burn): this machine has no optical drive.
using System;

namespace Ellemex.Framework.Burn.BurnAPIModel
{
    /// <summary>
    /// Access to the disc burning back end.
    /// </summary>
    public interface IBurnModel : IDisposable
    {
    }
}
