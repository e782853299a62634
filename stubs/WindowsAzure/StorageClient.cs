// Stand-in for the old Windows Azure storage client (Microsoft.WindowsAzure.StorageClient), which
// no registry serves, over a folder given as a file:/// storage address: a container is a folder
// under it, directories are folders, blobs are files, and each one's Uri is its address.
// Listing, reading and deleting are real; the credentials are not checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.WindowsAzure
{
    public class StorageCredentialsAccountAndKey
    {
        public StorageCredentialsAccountAndKey(string accountName, string accountKey)
        {
        }
    }
}

namespace Microsoft.WindowsAzure.StorageClient
{
    public class BlobRequestOptions
    {
        /// <summary>
        /// The stub never reads this, so no request times out; the storage client applies it to
        /// each call.
        /// </summary>
        public TimeSpan Timeout { get; set; }
    }

    public interface IListBlobItem
    {
        Uri Uri { get; }
    }

    public class CloudBlobClient
    {
        private readonly Uri baseUri;

        public CloudBlobClient(string baseUri, StorageCredentialsAccountAndKey credentials)
        {
            this.baseUri = new Uri(baseUri.EndsWith("/") ? baseUri : baseUri + "/");
            if (!this.baseUri.IsFile)
            {
                throw new NotSupportedException("The storage stand-in serves file:/// addresses only: " + baseUri);
            }
        }

        public CloudBlobContainer GetContainerReference(string containerName)
        {
            return new CloudBlobContainer(new Uri(baseUri, containerName + "/"));
        }

        public CloudBlobDirectory GetBlobDirectoryReference(string uri)
        {
            return new CloudBlobDirectory(new Uri(uri.EndsWith("/") ? uri : uri + "/"));
        }

        /// <summary>The folders and files directly in a folder, folders first, by name.</summary>
        internal static IEnumerable<IListBlobItem> List(Uri folder)
        {
            string path = folder.LocalPath;
            IEnumerable<IListBlobItem> directories = Directory.GetDirectories(path).OrderBy(d => d, StringComparer.Ordinal)
                .Select(d => (IListBlobItem)new CloudBlobDirectory(new Uri(folder, Uri.EscapeDataString(Path.GetFileName(d)) + "/")));
            IEnumerable<IListBlobItem> blobs = Directory.GetFiles(path).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (IListBlobItem)new CloudBlob(new Uri(folder, Uri.EscapeDataString(Path.GetFileName(f)))));
            return directories.Concat(blobs).ToList();
        }
    }

    public class CloudBlobContainer
    {
        private readonly Uri uri;

        internal CloudBlobContainer(Uri uri)
        {
            this.uri = uri;
        }

        public IEnumerable<IListBlobItem> ListBlobs(BlobRequestOptions options)
        {
            return CloudBlobClient.List(uri);
        }

        public CloudBlob GetBlobReference(string blobUri)
        {
            return new CloudBlob(new Uri(uri, blobUri));
        }
    }

    public class CloudBlobDirectory : IListBlobItem
    {
        public Uri Uri { get; private set; }

        internal CloudBlobDirectory(Uri uri)
        {
            Uri = uri;
        }

        public IEnumerable<IListBlobItem> ListBlobs(BlobRequestOptions options)
        {
            return CloudBlobClient.List(Uri);
        }
    }

    public class CloudBlob : IListBlobItem
    {
        public Uri Uri { get; private set; }

        internal CloudBlob(Uri uri)
        {
            Uri = uri;
        }

        public string DownloadText(BlobRequestOptions options)
        {
            return File.ReadAllText(Uri.LocalPath);
        }

        /// <summary>
        /// Deleting a blob that is not there does nothing in this stub, while the storage client
        /// throws StorageClientException.
        /// </summary>
        public void Delete(BlobRequestOptions options)
        {
            File.Delete(Uri.LocalPath);
        }
    }
}
