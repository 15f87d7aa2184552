using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Pelrimex.AppComm.Core.DocumentWebClient
{
    /// <summary>
    /// A document offered to the employee. AcknowledgementDateTime is set when the document must
    /// be acknowledged, AcknowledgedDateTime once it was.
    /// </summary>
    [DataContract(Name = "DocumentInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class DocumentInfo
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public bool IsPublic { get; set; }

        [DataMember]
        public bool Deletable { get; set; }

        [DataMember]
        public DateTime CreationDateTime { get; set; }

        [DataMember]
        public DateTime? AcknowledgementDateTime { get; set; }

        [DataMember]
        public DateTime? AcknowledgedDateTime { get; set; }

        [DataMember]
        public DateTime ServerDateTime { get; set; }
    }

    /// <summary>
    /// Client of the REST document service below the given URL: the infos as a DataContract XML
    /// array, a file as a stream with its length, and the marks as POSTs. Every request carries the
    /// employee number and password as HTTP Basic; a refused one throws a WebException whose
    /// response body is the EmployeeLoginFailureReason.
    /// </summary>
    public class DocumentServiceClient
    {
        private readonly string url;
        private readonly string authorization;

        public DocumentServiceClient(string url, int employeeNumber, string password)
        {
            this.url = url;
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(employeeNumber + ":" + password));
        }

        public async Task<DocumentInfo[]> GetInfosAsync()
        {
            using (var response = await SendAsync("GET", "Infos"))
            using (var stream = response.GetResponseStream())
            {
                return (DocumentInfo[])new DataContractSerializer(typeof(DocumentInfo[])).ReadObject(stream);
            }
        }

        /// <summary>
        /// The caller reads and disposes the stream; Item2 is its length in bytes.
        /// </summary>
        public async Task<Tuple<Stream, long>> GetFileAsync(Guid documentId)
        {
            var response = await SendAsync("GET", "File/" + documentId);
            return Tuple.Create(response.GetResponseStream(), response.ContentLength);
        }

        public Task MarkAsReadAsync(Guid id)
        {
            return PostAsync("MarkAsRead/" + id);
        }

        public Task MarkAsAcknowledged(Guid id)
        {
            return PostAsync("MarkAsAcknowledged/" + id);
        }

        public Task MarkAsDeletedAsync(Guid id)
        {
            return PostAsync("MarkAsDeleted/" + id);
        }

        private async Task PostAsync(string path)
        {
            (await SendAsync("POST", path)).Dispose();
        }

        private async Task<WebResponse> SendAsync(string method, string path)
        {
            var request = WebRequest.CreateHttp(url + "/" + path);
            request.Method = method;
            request.Headers[HttpRequestHeader.Authorization] = authorization;
            if (method == "POST")
                request.ContentLength = 0;
            return await request.GetResponseAsync();
        }
    }
}
