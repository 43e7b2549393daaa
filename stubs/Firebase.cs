// Replacement for the Firebase SDK's storage (Firebase, Firebase.Storage): a local folder stands
// for the storage bucket, named by the environment variable STORAGE_BUCKET_FOLDER (default: the
// folder Bucket beside the program). Not Firebase's code; only the members the scripts call.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        public static FirebaseStorage DefaultInstance { get; } = new FirebaseStorage();

        /// <summary>Takes a gs://bucket/object URL; the object is a file in the bucket folder.</summary>
        public StorageReference GetReferenceFromUrl(string url)
        {
            string folder = Environment.GetEnvironmentVariable("STORAGE_BUCKET_FOLDER") ?? Path.Combine(AppContext.BaseDirectory, "Bucket");
            return new StorageReference { file = Path.Combine(folder, Uri.UnescapeDataString(new Uri(url).AbsolutePath.TrimStart('/'))) };
        }
    }

    public class StorageReference
    {
        internal string file;

        /// <summary>A file URL for an object that is there; a faulted task for one that is not.</summary>
        public Task<Uri> GetDownloadUrlAsync()
        {
            if (!File.Exists(file))
                return Task.FromException<Uri>(new FileNotFoundException("Object does not exist at location.", file));
            return Task.FromResult(new Uri(file));
        }
    }
}
