using System;

namespace Shared.Common.Utilities.Interfaces
{
    public interface IFuncHelper
    {
        /// <summary>
        /// Program calls the &lt;IOfferInstallData, bool&gt; form on an install task to read its
        /// result.
        /// </summary>
        TResult GetFuncResult<TResult>(IAsyncResult asyncResult);

        TResult GetFuncResult<T, TResult>(IAsyncResult asyncResult);

        TResult GetFuncResult<T1, T2, TResult>(IAsyncResult asyncResult);
    }
}
