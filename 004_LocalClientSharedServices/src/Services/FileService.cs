using LocalClientSharedServices.Models;

namespace LocalClientSharedServices.Services
{
    public static class FileService
    {
        /// <summary>
        /// Creates a full file path based on the operating system and folder.
        /// A file name that already contains a path separator is returned unchanged.
        /// On Windows, the file is stored in %APPDATA%\folder.
        /// On macOS, the file is stored in the user's home directory under Library/folder/.
        /// Elsewhere, the file is stored in the current working directory.
        /// </summary>
        /// <param name="fileName">The name of the file to create.</param>
        /// <param name="folder">The folder to store the file in.</param>
        /// <returns>The full path to the file.</returns>
        public static string CreateFilePath(string fileName, string folder)
        {
            // The separator check runs before any directory is created, so a caller-supplied path
            // creates nothing and ignores the folder argument.
            string filePath;
            if (OSService.getOSName().Equals(LocalAppConstants.WINDOWS))
            {
                if (fileName.Contains("\\"))
                {
                    return fileName;
                }
                filePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + folder;
                // The folder is created on every call; CreateDirectory does nothing if it already
                // exists.
                Directory.CreateDirectory(filePath);
                // An empty file name yields just the folder path, which is how the token cache
                // asks for its directory.
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    filePath += "\\" + fileName;
                }
            }
            else if (OSService.getOSName().Equals(LocalAppConstants.MAC))
            {
                if (fileName.Contains("/"))
                {
                    return fileName;
                }
                filePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/Library/" + folder;
                Directory.CreateDirectory(filePath);
                // Unlike the Windows branch, an empty file name here leaves a trailing "/" on the
                // folder path.
                filePath += "/" + fileName;
            }
            else
            {
                if (fileName.Contains("/")) { return fileName; }
                // This branch creates no folder and ignores the folder argument, so the result
                // depends on the process's working directory.
                filePath = Path.Combine(Directory.GetCurrentDirectory(), fileName);
            }
            return filePath;
        }
    }
}
