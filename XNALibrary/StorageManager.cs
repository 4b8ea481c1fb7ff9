namespace XNALibrary
{
    using System;
    using System.IO;
    using System.Xml.Serialization;
    using Book_of_Biblets;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Storage;

    /// <summary>
    /// The storage device the player chose, and the save data written to it as XML in one
    /// container for each gamertag.
    /// </summary>
    public class StorageManager
    {
        private StorageDevice device;
        private XmlSerializer serializer = new XmlSerializer(typeof(SaveData));

        /// <summary>
        /// True while a device selector is open.
        /// </summary>
        public bool OperationPending { get; private set; }

        public bool HasSelectedStorageDevice()
        {
            return device != null && device.IsConnected;
        }

        public void ShowStorageDevice()
        {
            ShowStorageDevice(PlayerIndex.One);
        }

        public void ShowStorageDevice(PlayerIndex index)
        {
            OperationPending = true;
            StorageDevice.BeginShowSelector(index, result =>
            {
                device = StorageDevice.EndShowSelector(result);
                OperationPending = false;
            }, null);
        }

        public void SaveGame(SaveData data, string fileName, string gamertag)
        {
            using (StorageContainer container = OpenContainer(gamertag))
            using (Stream stream = container.CreateFile(fileName))
            {
                serializer.Serialize(stream, data);
            }
        }

        /// <summary>
        /// Returns new default data when nothing has been saved under this name yet.
        /// </summary>
        public SaveData LoadGame(string fileName, string gamertag)
        {
            using (StorageContainer container = OpenContainer(gamertag))
            {
                if (!container.FileExists(fileName))
                    return new SaveData();

                using (Stream stream = container.OpenFile(fileName, FileMode.Open))
                {
                    return (SaveData)serializer.Deserialize(stream);
                }
            }
        }

        private StorageContainer OpenContainer(string gamertag)
        {
            IAsyncResult result = device.BeginOpenContainer(gamertag, null, null);
            result.AsyncWaitHandle.WaitOne();
            return device.EndOpenContainer(result);
        }
    }
}
