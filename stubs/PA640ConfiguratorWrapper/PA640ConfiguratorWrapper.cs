// Stand-in for the native PA640 USB configurator library (C++/CLI wrapper), written for this project.
// A folder beside the program, PA640Device, stands for the device's flash: files sent are kept there as <id>.bin.
using System;
using System.IO;

namespace Cpp.CLI
{
    /// <summary>
    /// Sends files to, reads files from, erases and resets the PA640 control head.
    /// </summary>
    public class PA640ConfiguratorWrapper
    {
        private static string deviceFolder;

        /// <summary>
        /// Loads the library and opens the device (here: creates the folder standing for its flash).
        /// </summary>
        /// <param name="dllPath">Path of the native configurator library.</param>
        /// <returns>true when the device is ready.</returns>
        public static bool InitializeLibrary(string dllPath)
        {
            deviceFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PA640Device");
            Directory.CreateDirectory(deviceFolder);
            return true;
        }

        /// <summary>
        /// Erases every file in the device's flash.
        /// </summary>
        /// <returns>The device's answer.</returns>
        public string EraseFlashWrapper()
        {
            foreach (var file in Directory.GetFiles(deviceFolder))
            {
                File.Delete(file);
            }
            return "Flash erased.";
        }

        /// <summary>
        /// Writes a file into the device's flash under a file id.
        /// </summary>
        /// <param name="filePath">File to send.</param>
        /// <param name="fileId">Id the device keeps the file under.</param>
        /// <returns>The device's answer.</returns>
        public string SendWaveFileWrapper(string filePath, int fileId)
        {
            if (!File.Exists(filePath))
            {
                return "File not found: " + filePath;
            }
            File.Copy(filePath, Path.Combine(deviceFolder, fileId + ".bin"), true);
            return "File " + fileId + " sent.";
        }

        /// <summary>
        /// Reads the file kept under a file id from the device and saves it to a path.
        /// </summary>
        /// <param name="targetPath">Where the file is saved.</param>
        /// <param name="fileId">Id of the file on the device.</param>
        /// <returns>The device's answer.</returns>
        public string GetFile(string targetPath, int fileId)
        {
            string storedFile = Path.Combine(deviceFolder, fileId + ".bin");
            if (!File.Exists(storedFile))
            {
                return "File " + fileId + " is not on the device.";
            }
            File.Copy(storedFile, targetPath, true);
            return "File " + fileId + " read to " + targetPath + ".";
        }

        /// <summary>
        /// Restarts the device so that it runs the files in its flash.
        /// </summary>
        /// <returns>The device's answer.</returns>
        public string ResetDevice()
        {
            return "Device reset.";
        }
    }
}
