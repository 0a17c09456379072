/*
 * Holds a list of CustomerBean entries, which starts empty. The constructor adds nothing to it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class CustomerData
{
    public List<CustomerBean> CustomerBeans = new List<CustomerBean>();

    public CustomerData()
    {
       
    }
}
