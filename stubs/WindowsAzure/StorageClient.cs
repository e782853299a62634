// Stand-in for the old Windows Azure storage client (Microsoft.WindowsAzure.StorageClient),
// which no registry serves.
using System;
using System.Collections.Generic;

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
        public TimeSpan Timeout { get; set; }
    }

    public interface IListBlobItem
    {
        Uri Uri { get; }
    }

    public class CloudBlobClient
    {
        public CloudBlobClient(string baseUri, StorageCredentialsAccountAndKey credentials)
        {
            throw new NotImplementedException();
        }

        public CloudBlobContainer GetContainerReference(string containerName)
        {
            throw new NotImplementedException();
        }

        public CloudBlobDirectory GetBlobDirectoryReference(string uri)
        {
            throw new NotImplementedException();
        }
    }

    public class CloudBlobContainer
    {
        public IEnumerable<IListBlobItem> ListBlobs(BlobRequestOptions options)
        {
            throw new NotImplementedException();
        }

        public CloudBlob GetBlobReference(string uri)
        {
            throw new NotImplementedException();
        }
    }

    public class CloudBlobDirectory
    {
        public IEnumerable<IListBlobItem> ListBlobs(BlobRequestOptions options)
        {
            throw new NotImplementedException();
        }
    }

    public class CloudBlob
    {
        public string DownloadText(BlobRequestOptions options)
        {
            throw new NotImplementedException();
        }

        public void Delete(BlobRequestOptions options)
        {
            throw new NotImplementedException();
        }
    }
}
