// Stand-in for the ERP framework's file storage (SharedKernel.BLL LocalStorageManagement, and AzureStorageManagement whose blobs are kept in a local folder).
using System.IO;
using System.Threading.Tasks;

namespace SharedKernel.BLL
{
    public static class StorageSettings
    {
        public static string LocalRoot { get; set; } = Path.Combine(".data", "files");
        public static string BlobRoot { get; set; } = Path.Combine(".data", "blobs");

        internal static string Resolve(params string[] parts)
        {
            return Path.GetFullPath(Path.Combine(LocalRoot ?? string.Empty, Path.Combine(parts)));
        }
    }

    public enum AzureServicePlanEnum
    {
        Recruitment = 1
    }

    public class LocalStorageManagement
    {
        public LocalStorageManagement(string directoryName)
        {
        }

        public byte[] ReadFile(string folder, string subFolder, string fileName)
        {
            return ReadFile(Path.Combine(folder, subFolder), fileName);
        }

        public byte[] ReadFile(string folder, string fileName)
        {
            var path = StorageSettings.Resolve(folder, Path.GetFileName(fileName));
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public void CreateFolder(string folder, string subFolder)
        {
            Directory.CreateDirectory(StorageSettings.Resolve(folder, subFolder));
        }

        public void CreateFile(string folder, string subFolder, string fileName, Stream content)
        {
            CreateFolder(folder, subFolder);
            using var file = File.Create(StorageSettings.Resolve(folder, subFolder, Path.GetFileName(fileName)));
            content.CopyTo(file);
        }

        public void DeleteFile(string folder, string subFolder, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return;
            var path = StorageSettings.Resolve(folder, subFolder, Path.GetFileName(fileName));
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    public class AzureStorageManagement
    {
        private readonly string _container;

        public AzureStorageManagement(AzureServicePlanEnum servicePlan, string directoryName, int clientCode, int branchId)
        {
            _container = Path.GetFullPath(Path.Combine(StorageSettings.BlobRoot ?? string.Empty, servicePlan.ToString(), clientCode.ToString(), branchId.ToString(), directoryName));
        }

        public async Task<byte[]> ReadFile(string folder, string fileName)
        {
            var path = Path.Combine(_container, folder, Path.GetFileName(fileName));
            return File.Exists(path) ? await File.ReadAllBytesAsync(path) : null;
        }

        public Task CreateFolder(string folder)
        {
            Directory.CreateDirectory(Path.Combine(_container, folder));
            return Task.CompletedTask;
        }

        public async Task CreateFile(string folder, string fileName, Stream content)
        {
            await CreateFolder(folder);
            await using var file = File.Create(Path.Combine(_container, folder, Path.GetFileName(fileName)));
            await content.CopyToAsync(file);
        }

        public Task DeleteFile(string folder, string fileName)
        {
            var path = Path.Combine(_container, folder, Path.GetFileName(fileName));
            if (File.Exists(path))
                File.Delete(path);
            return Task.CompletedTask;
        }
    }
}
