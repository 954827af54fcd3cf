/*
 * Completes delegate BeginInvoke calls. Given the IAsyncResult of a Func, it recovers that
 * delegate and returns its result through EndInvoke. A single shared instance is created on first
 * access of Instance.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Shared.Common.Utilities.Interfaces;

namespace Shared.Common.Utilities
{
    public class FuncHelper : IFuncHelper
    {
        private static FuncHelper _instance;

        #region Constructors and Destructors

        private FuncHelper()
        {
        }

        #endregion

        #region Public Properties

        public static FuncHelper Instance
        {
            get { return _instance ?? (_instance = new FuncHelper()); }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// asyncResult must come from BeginInvoke on a Func&lt;TResult&gt;. The cast to AsyncResult
        /// exposes the delegate, and EndInvoke waits for completion and rethrows any exception from
        /// the call.
        /// </summary>
        public TResult GetFuncResult<TResult>(IAsyncResult asyncResult)
        {
            var asyncCall = (AsyncResult) asyncResult;
            var func = (Func<TResult>) asyncCall.AsyncDelegate;
            return func.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Same, for a one-argument Func&lt;T, TResult&gt;; the type arguments must match the
        /// delegate or the cast throws.
        /// </summary>
        public TResult GetFuncResult<T, TResult>(IAsyncResult asyncResult)
        {
            var asyncCall = (AsyncResult) asyncResult;
            var func = (Func<T, TResult>) asyncCall.AsyncDelegate;
            return func.EndInvoke(asyncResult);
        }

        /// <summary>
        /// Same, for a two-argument Func&lt;T1, T2, TResult&gt;.
        /// </summary>
        public TResult GetFuncResult<T1, T2, TResult>(IAsyncResult asyncResult)
        {
            var asyncCall = (AsyncResult)asyncResult;
            var func = (Func<T1, T2, TResult>)asyncCall.AsyncDelegate;
            return func.EndInvoke(asyncResult);
        }

        #endregion
    }
}
