using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Pelrimex.AppComm.Core.BalanceWebClient
{
    /// <summary>
    /// A balance account; Unit is what its values count, e.g. "h" for hours or "d" for days.
    /// </summary>
    [DataContract(Name = "BalanceAccount", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class BalanceAccount
    {
        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Unit { get; set; }
    }

    /// <summary>
    /// The value of one account over the period from Start to End.
    /// </summary>
    [DataContract(Name = "Balance", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class Balance
    {
        [DataMember]
        public BalanceAccount Account { get; set; }

        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        [DataMember]
        public decimal Value { get; set; }
    }

    /// <summary>
    /// The balances of the periods that hold a reference date.
    /// </summary>
    [DataContract(Name = "BalancesInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class BalancesInfo
    {
        [DataMember]
        public ObservableCollection<Balance> Items { get; set; }

        [DataMember]
        public DateTime ServerDateTime { get; set; }
    }

    /// <summary>
    /// One booking on an account. Account is not sent; the app copies it from the details info.
    /// </summary>
    [DataContract(Name = "BalanceDetailsItem", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class BalanceDetailsItem
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal Value { get; set; }

        public BalanceAccount Account { get; set; }
    }

    /// <summary>
    /// The bookings of one account in the period that holds a reference date.
    /// </summary>
    [DataContract(Name = "BalanceDetailsInfo", Namespace = "http://schemas.datacontract.org/2004/07/Pelrimex.CommServices.Model")]
    public class BalanceDetailsInfo
    {
        [DataMember]
        public BalanceAccount Account { get; set; }

        [DataMember]
        public ObservableCollection<BalanceDetailsItem> Items { get; set; }

        [DataMember]
        public DateTime ServerDateTime { get; set; }
    }
}
