using System;
using System.Collections.Generic;
using System.IO;
using DynActsBLL;
using OfferServiceBLL.Service;
using Shared.Common.Utilities;
using Shared.DataContracts.OfferServiceBLL.Interfaces;
using Shared.DataContracts.OfferServiceBLL.Models;
using Shared.DataContracts.OfferServiceSDK.Context;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The installation service is a singleton, so each test uses its own offer id.
    /// </summary>
    public class InstallTests
    {
        /// <summary>
        /// One check that lists several paths; the asserts below pass when any one of them exists.
        /// </summary>
        private static OfferActionDynamic Launch(params string[] paths)
        {
            return new OfferActionDynamic
            {
                Name = "AutoLaunchOffer",
                Checks = new List<OfferActionDynamicCheck> { new OfferActionDynamicCheck { Values = new List<string>(paths) } }
            };
        }

        [Fact]
        public void AnOfferInstallsAndItsActionsWaitForItAndLaunchIt()
        {
            // Deleted so File.Exists later proves the installer created it.
            var program = Path.Combine(Path.GetTempPath(), "install-test", "Program.exe");
            if (File.Exists(program))
                File.Delete(program);
            using (var server = new TestServer())
            {
                server.Files["OfferInstaller.exe"] = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OfferInstaller.exe"));
                var offer = new OfferInstallData
                {
                    OfferId = "install-test",
                    OfferDownloadUrl = server.Url + "OfferInstaller.exe?src=test",
                    OfferCommandLine = "/install " + program
                };
                // Value "30" with Unit "seconds" bounds the wait for the install task.
                var wait = new OfferActionDynamic { Name = "OfferInstallWaitForCompletion", Value = "30", Unit = "seconds" };

                OfferInstallationService.Instance.InstallOffer(offer);

                Assert.True(OfferInstallWaitForCompletionBlo.Run("install-test", wait));
                Assert.True(FuncHelper.Instance.GetFuncResult<IOfferInstallData, bool>(OfferInstallationService.Instance.GetOfferTasks["install-test"]));
                Assert.InRange(OfferInstallWaitForCompletionBlo.Success("install-test", wait), 0, 20);
                Assert.Equal(server.Files["OfferInstaller.exe"].Length, offer.DownloadFileSize);
                Assert.Equal(100, offer.DownloadProgressPercentage);
                Assert.True(File.Exists(program));
                // The missing first path is passed over and the second one launches. With only a
                // missing path, the launch fails.
                Assert.True(AutoLaunchOfferBlo.Run("install-test", Launch(program + ".missing", program)));
                Assert.False(AutoLaunchOfferBlo.Run("install-test", Launch(program + ".missing")));
            }
        }

        [Fact]
        public void AnOfferThatFailsToDownloadIsNotInstalled()
        {
            using (var server = new TestServer())
            {
                // A 404 download leaves a task that ends false, and InstallOffer itself does not
                // throw.
                OfferInstallationService.Instance.InstallOffer(new OfferInstallData { OfferId = "missing-test", OfferDownloadUrl = server.Url + "none.exe" });

                Assert.False(FuncHelper.Instance.GetFuncResult<IOfferInstallData, bool>(OfferInstallationService.Instance.GetOfferTasks["missing-test"]));
            }
        }

        [Fact]
        public void WaitingFailsWithoutATaskANumberOrAnId()
        {
            // This task exists, so the next-but-one assert fails only because "soon" is not a
            // number.
            OfferInstallationService.Instance.GetOfferTasks["number-test"] = ((Func<int>)(() => 0)).BeginInvoke(null, null);

            Assert.False(OfferInstallWaitForCompletionBlo.Run("no-task-test", new OfferActionDynamic { Value = "1" }));
            Assert.False(OfferInstallWaitForCompletionBlo.Run("number-test", new OfferActionDynamic { Value = "soon" }));
            Assert.False(OfferInstallWaitForCompletionBlo.Run(null, new OfferActionDynamic { Value = "1" }));
        }
    }
}
