/*
 * Data contract for a customer record that the WCF service operations build, return and accept.
 * Each private field backs one DataMember property, so the id, the three name and address strings
 * and the nested order list are serialized under the property names as written.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jQXBM.WCF.Models
{
    [DataContract]
    public class Customer
    {
        #region Members

        private int _id;
        private String _name;
        private String _surname;
        private String _address;

        /// <summary>
        /// Null until assigned; getCustomerList and getCustomer each set a new list before
        /// returning.
        /// </summary>
        private List<Order> _orders;
        #endregion

        #region Properties

        [DataMember]
        public int id { get { return this._id; } set { this._id = value; } }

        [DataMember]
        public String Name { get { return this._name; } set { this._name = value; } }

        [DataMember]
        public String Surname { get { return this._surname; } set { this._surname = value; } }

        [DataMember]
        public String Address { get { return this._address; } set { this._address = value; } }

        /// <summary>
        /// Serialized as ordersList, the property name, because the DataMember attribute sits on
        /// the property, not on the field.
        /// </summary>
        [DataMember]
        public List<Order> ordersList { get { return this._orders; } set { this._orders= value; } }

        #endregion
    }
}
