using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelrimex.AppComm.Core
{
    /// <summary>
    /// Why the service refused the employee's number and password; the detail of every
    /// operation's login fault.
    /// </summary>
    [DataContract(Name = "EmployeeLoginFailureReason", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.Perdis.Data.Model")]
    public enum EmployeeLoginFailureReason
    {
        [EnumMember]
        UnknownUserOrPassword = 0,

        [EnumMember]
        ExpiredPassword = 1,

        [EnumMember]
        TooManyFailedLogins = 2,

        [EnumMember]
        AmbiguousUser = 3,

        [EnumMember]
        DeletedAccount = 4,
    }

    [DataContract(Name = "ServerInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class ServerInfo
    {
        [DataMember]
        public int ProtocolVersion { get; set; }
    }

    /// <summary>
    /// A parameter value of a server text: a string, a number or a TimeSpan.
    /// </summary>
    [DataContract(Name = "VariantParameter", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class VariantParameter
    {
        [DataMember]
        public object Value { get; set; }
    }

    /// <summary>
    /// A text the app looks up by Id and fills from the named Parameters.
    /// </summary>
    [DataContract(Name = "StringResource", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class StringResource
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public Dictionary<string, VariantParameter> Parameters { get; set; }
    }
}
