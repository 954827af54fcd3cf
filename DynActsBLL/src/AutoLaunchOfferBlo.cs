/*
 * Starts the first existing file listed in an offer's dynamic action checks, expanding environment
 * variables in each candidate path and logging the launch by offer id. Any exception is logged at
 * info level and reported as false.
 */
using System;
using System.Diagnostics;
using System.IO;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceSDK.Context;

namespace DynActsBLL
{
    public static class AutoLaunchOfferBlo
    {
        public static bool Run(string offerId, OfferActionDynamic dynamicAction)
        {
            try
            {
                foreach (var check in dynamicAction.Checks)
                {
                    foreach (var checkValue in check.Values)
                    {
                        var expandedFilePath = Environment.ExpandEnvironmentVariables(checkValue);
                        if (File.Exists(expandedFilePath))
                        {
                            // Returns on the first path that exists, so later values and later
                            // checks are never tried.
                            Process.Start(expandedFilePath);
                            _logWriter.Info("Offer : " + offerId + " is launched");
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception, such as one from a null Checks collection or a failed
                // Process.Start, ends the search and falls through to return false.
                _logWriter.Info(ex.Message);
            }

            return false;
        }
        private static LogWriter _logWriter = new LogWriter();
    }
}
