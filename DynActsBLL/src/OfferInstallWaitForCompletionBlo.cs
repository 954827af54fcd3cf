/*
 * Blocks until an offer's tracked installation task finishes, after registering a wait limit for
 * it with the installation service, and times the call. Success then reports that elapsed time in
 * the action's unit. Run and Success share one static stopwatch, so Success reflects the most
 * recent Run across all offers.
 */
using System.Diagnostics;
using System.Threading;
using OfferServiceBLL.Service;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace DynActsBLL
{
    public static class OfferInstallWaitForCompletionBlo
    {
        private static Stopwatch _timer = new Stopwatch();


        public static bool Run(string offerId, OfferActionDynamic dynamicAction)
        {
            int max;
            // Value holds the wait limit as a count of units; a null action or a non-numeric value
            // fails without waiting.
            if (!int.TryParse(dynamicAction?.Value, out max))
            {
                return false;
            }

            // Only an offer with a task in the service's task map can be waited on.
            if (offerId == null || !OfferInstallationService.Instance.GetOfferTasks.ContainsKey(offerId))
            {
                return false;
            }

            _timer = Stopwatch.StartNew();
            var unitDelta = GetDelta(dynamicAction);
            // The limit is in milliseconds: Value "5" with Unit "minutes" gives 5 * 60000 =
            // 300000.
            OfferInstallationService.Instance.WaitForCompletion.Add(offerId, max * unitDelta);
            // Polls every 250 ms; this loop has no timeout of its own.
            while (!OfferInstallationService.Instance.GetOfferTasks[offerId].IsCompleted)
            {
                Thread.Sleep(250);
            }
            OfferInstallationService.Instance.GetOfferTasks[offerId].AsyncWaitHandle.WaitOne(max * unitDelta);
            return true;
        }

        public static long Success(string offerId, OfferActionDynamic dynamicAction)
        {
            var unitDelta = GetDelta(dynamicAction);
            // Integer division truncates: 90500 ms with Unit "seconds" gives 90.
            return _timer.ElapsedMilliseconds / unitDelta;
        }

        private static int GetDelta(OfferActionDynamic dynamicAction)
        {
            var unitDelta = 1;
            // Any other unit, including null, keeps milliseconds, with a factor of 1.
            switch (dynamicAction?.Unit)
            {
                case "seconds":
                    unitDelta = 1000;
                    break;
                case "minutes":
                    unitDelta = 60000;
                    break;
            }

            return unitDelta;
        }
    }
}
