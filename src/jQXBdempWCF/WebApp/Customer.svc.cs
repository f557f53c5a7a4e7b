/*
 * WCF service serving generated customer data. The two GET operations build Customer contracts
 * from the loop index or the requested id and return them as JSON. SaveCustomer returns the
 * received customer with a suffix added to its name. Nothing is stored between calls, so repeated
 * calls with the same id give the same name fields but new order numbers.
 */
using jQXBM.WCF.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

namespace jQXBdempWCF.WebApp
{
    [ServiceContract(Namespace = "")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class Customer
    {
        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        public List<jQXBM.WCF.Models.Customer> getCustomerList()
        {
            List<jQXBM.WCF.Models.Customer> outCust = new List<jQXBM.WCF.Models.Customer>();

            // Produces ids 0 through 9; for example, i = 3 gives CustomerName3, CustomerSurname3
            // and CustomerStreet3, with an empty order list.
            for (int i = 0; i < 10; i++)
            {
                jQXBM.WCF.Models.Customer t = new jQXBM.WCF.Models.Customer();
                t.id = i;
                t.Name = "CustomerName" + i.ToString();
                t.Surname = "CustomerSurname" + i.ToString();
                t.Address = "CustomerStreet" + i.ToString();
                t.ordersList = new List<Order>();

                outCust.Add(t);
            }

            return outCust;
        }

        [WebGet(ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        public jQXBM.WCF.Models.Customer getCustomer(int id)
        {
            jQXBM.WCF.Models.Customer temp = new jQXBM.WCF.Models.Customer();

            temp.id = id;
            temp.Name = "CustomerName" + id.ToString();
            temp.Surname = "CustomerSurname" + id.ToString();
            temp.Address = "CustomerStreet" + id.ToString();
            temp.ordersList = new List<Order>();

            // Adds five orders, each with the server's current date as a culture-dependent short
            // string and a freshly generated GUID as its number.
            for (int i = 0; i < 5; i++)
            {
                temp.ordersList.Add(new Order()
                {
                    date = DateTime.Now.ToShortDateString(),
                    number = Guid.NewGuid().ToString()
                });
            }

            return temp;
        }

        /// <summary>
        /// Carries no WebGet attribute, unlike the two operations above.
        /// </summary>
        [OperationContract]
        public jQXBM.WCF.Models.Customer SaveCustomer(jQXBM.WCF.Models.Customer customer)
        {
            // Appends the suffix with no separator; a null name becomes just the suffix, because
            // string concatenation treats null as empty.
            customer.Name += "Just Saved";

            return customer;
        }
    }
}
