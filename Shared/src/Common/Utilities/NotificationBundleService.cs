/*
 * Keeps a process-wide record of shown offers and stores it as JSON in a fixed folder under the
 * common application data directory. The static constructor creates the single instance.
 * Initialize loads the file into memory, SaveOffer updates the list in memory, and
 * SaveNotificationInfoFile rewrites the whole file from memory. Call Initialize before saving to
 * keep earlier entries, because the save replaces the file with only what memory holds.
 */
using System;
using System.IO;
using Shared.Common.Utilities.Interfaces;
using Shared.Common.Utilities.JsonComponent;
using Shared.Common.Utilities.Logging;
using Shared.DataContracts.OfferServiceBLL.Context;
using Shared.DataContracts.OfferServiceBLL.Interfaces;

namespace Shared.Common.Utilities
{
    public class NotificationBundleService : INotificationBundleService
    {
        #region Private Fields
        private static readonly NotificationBundleService _instance;

        public static NotificationBundleService Instance { get { return _instance; } }

        /// <summary>
        /// Can be replaced so that the time SaveOffer records comes from another provider.
        /// </summary>
        public IDateTimeProvider DateTimeProvider { get; set; } = new DateTimeProvider();

        private readonly ILogWriter _logWriter = new LogWriter();

        /// <summary>
        /// Starts empty and is replaced by Initialize when the file has content.
        /// </summary>
        private INotificationData _notificationInfo = new NotificationData();
        #endregion
        static NotificationBundleService()
        {
            _instance = new NotificationBundleService();
        }

        private NotificationBundleService()
        {
        }

        public INotificationData NotificationInfo
        {
            get { return _notificationInfo; }
            set { _notificationInfo = value; }
        }

        /// <summary>
        /// A missing or empty file leaves the current data in place. Read and deserialization
        /// errors are not caught here and reach the caller.
        /// </summary>
        public void Initialize()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IXVOTIA");
            string file = Path.Combine(path, "OfferInfo.json");


            if (!File.Exists(file))
                return;

            var fileContent = File.ReadAllText(file);

            if (!string.IsNullOrEmpty(fileContent))
            {
                _notificationInfo = SimpleJson.DeserializeObject<NotificationData>(fileContent);
            }
        }

        /// <summary>
        /// Inserts or updates by OfferId: an existing entry is replaced whole, otherwise a new one
        /// is added. LastShown takes the provider's current time, and a null IsAccepted is stored
        /// as false. Errors are logged, not thrown.
        /// </summary>
        public void SaveOffer(IOfferData offerData)
        {
            try
            {
                if (offerData == null)
                    return;

                OfferNotificationItems newOfferNotificationItem = new OfferNotificationItems
                {
                    OfferId = offerData.OfferId,
                    LastShown = DateTimeProvider.GetDateTime(),
                    IsAccepted = offerData.IsAccepted.GetValueOrDefault()
                };

                int i = _notificationInfo.OffersShown.FindIndex(item => item.OfferId == offerData.OfferId);

                if (i == -1)
                {
                    _notificationInfo.OffersShown.Add(newOfferNotificationItem);
                }
                else
                {
                    _notificationInfo.OffersShown[i] = newOfferNotificationItem;
                }

            }
            catch (Exception ex)
            {
                _logWriter.Error(ex);
            }
        }


        /// <summary>
        /// Creates the folder if needed, deletes any existing file and writes the serialized data
        /// followed by a newline. Failures are logged, not thrown.
        /// </summary>
        public void SaveNotificationInfoFile()
        {
            try
            {
                //Save Offer Metadata in file C:\\ProgramData\\IXVOTIA\\OfferInfo.json
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "IXVOTIA");
                string file = Path.Combine(path, "OfferInfo.json");

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                if (File.Exists(file))
                    File.Delete(file);

                using (StreamWriter sw = File.CreateText(file))
                {
                    //Serialize then Write In File
                    string msgJsonFormat = SimpleJson.SerializeDynamic(_notificationInfo);
                    sw.WriteLine(msgJsonFormat);
                }
            }
            catch (Exception ex)
            {
                _logWriter.Error(ex);
            }
        }
    }
}
