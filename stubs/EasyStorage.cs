// Replacement for the EasyStorage library (save devices over XNA storage), which no registry
// serves. Files are real files: one folder per device (PlayerOne..PlayerFour, Shared) under
// the user's local application data folder in EasyStorage/, one subfolder per container. This
// machine has one storage device, so a prompt picks it on the component's next Update.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public enum Language
    {
        English
    }

    public static class EasyStorageSettings
    {
        /// <summary>
        /// The prompts here have no text to translate.
        /// </summary>
        public static void SetSupportedLanguages(params Language[] languages) { }
    }

    public delegate void FileAction(Stream stream);

    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, FileAction loadAction);
        void SaveAsync(string containerName, string fileName, FileAction saveAction);
    }

    public enum SaveDeviceEventResponse
    {
        Nothing,
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public abstract class SaveDevice : GameComponent, IAsyncSaveDevice
    {
        readonly string deviceFolder;
        bool prompting;

        public event EventHandler DeviceSelected;
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;

        /// <summary>
        /// The callers hand in no game: the component uses none of it.
        /// </summary>
        protected SaveDevice(string deviceFolder) : base(null)
        {
            this.deviceFolder = deviceFolder;
        }

        public bool IsReady { get; private set; }

        /// <summary>
        /// The device is chosen on the next Update, so handlers added after this call still
        /// hear DeviceSelected.
        /// </summary>
        public void PromptForDevice()
        {
            prompting = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (prompting)
            {
                prompting = false;
                IsReady = true;
                if (DeviceSelected != null)
                    DeviceSelected(this, EventArgs.Empty);
            }
            base.Update(gameTime);
        }

        string PathOf(string containerName, string fileName)
        {
            string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                                                    Environment.SpecialFolderOption.Create);
            return Path.Combine(root, "EasyStorage", deviceFolder, containerName, fileName);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (FileStream stream = File.OpenRead(PathOf(containerName, fileName)))
                loadAction(stream);
        }

        /// <summary>
        /// Writes at once; the save is done when the call returns.
        /// </summary>
        public void SaveAsync(string containerName, string fileName, FileAction saveAction)
        {
            string path = PathOf(containerName, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = File.Create(path))
                saveAction(stream);
        }
    }

    public class PlayerSaveDevice : SaveDevice
    {
        public PlayerSaveDevice(PlayerIndex player) : base("Player" + player) { }
    }

    public class SharedSaveDevice : SaveDevice
    {
        public SharedSaveDevice() : base("Shared") { }
    }
}
