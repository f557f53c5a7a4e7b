/*
 * Data contract for one order in a customer's list; the service fills date with a short date
 * string and number with a GUID string.
 */
using System;
using System.Runtime.Serialization;

namespace jQXBM.WCF.Models
{
    [DataContract]
    public class Order
    {
        #region Members
        private String _number;
        private String _date;
        #endregion

        #region Properties
        [DataMember]
        public String number { get { return this._number; } set { this._number = value; } }

        [DataMember]
        public String date { get { return this._date; } set { this._date = value; } }
        #endregion


    }
}
