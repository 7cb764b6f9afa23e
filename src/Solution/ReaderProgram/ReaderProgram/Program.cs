/*
 * Runs a console demo of dynamic XML and CSV access. It loads an order XML file, reads and filters
 * its elements through member and index access, changes one customer, then builds a new XML
 * element and saves it to disk. It then walks a second XML document by path, and loads a CSV file
 * whose rows it reads by header name or column position. Next it filters the CSV rows, raises the
 * freight of USA rows and saves the result to a new file. Input paths resolve against the working
 * directory, and FileMode.Open throws if a file is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LearningMahesh.DynamicIOStream.Xml;
using System.Xml.Linq;
using LearningMahesh.DynamicIOStream.Csv;
namespace ReaderPrograms
{
    public class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("*** Dynamic XML Reading *** \n\n");
            var customerOrders = DynamicXmlStream.Load(new FileStream("../../Input/CustomerOrder.xml",FileMode.Open),LoadOptions.None);
            Console.WriteLine("First Customer's Company Name = "+customerOrders.Root.Customers.Customer[0].CompanyName.Value);
            // Count - 1 gives the last index, so five customers select index 4.
            Console.WriteLine("Last Customer Info = \n" + customerOrders.Root.Customers.Customer[customerOrders.Root.Customers.Customer.Count - 1].ToString());
            Console.WriteLine("Orders Shipped to CA: ");
            // The cast back to DynamicXmlStream is needed because extension methods such as Where
            // cannot bind on a dynamic receiver, and a lambda cannot be passed to a dynamically
            // dispatched call.
            foreach (var ord in (customerOrders.Root.Orders.Order as DynamicXmlStream).AsDynamicEnumerable().Where(ord => ord.ShipInfo.ShipRegion.Value == "CA"))
            {
                Console.WriteLine(ord.ToString());
                Console.WriteLine(new string('-', 40));
            }
            var customerOrdersNonDynamic = (XElement)customerOrders.Root.Customers.Customer[1];
            Console.WriteLine("Second Customer Company Name using XElement: " + 
                customerOrdersNonDynamic.Element("CompanyName").Value);
            Console.WriteLine("Second Customer Company Name using Dynamic: " +  customerOrders.Root.Customers.Customer[1].Element(XName.Get("CompanyName")).Value);
            customerOrders.Root.Customers.Customer[2]["CustomerID"] = "LAKZY";
            customerOrders.Root.Customers.Customer[2].ContactName = "Alex Sample";
            Console.WriteLine("Third Customer's ID Attrib Value: " + customerOrders.Root.Customers.Customer[2]["CustomerID"]);
            Console.WriteLine("Third Customer's Contact Value: " + customerOrders.Root.Customers.Customer[2].ContactName.Value);
            var newEmployee = DynamicXmlStream.Create("Employee");
            newEmployee["ID"] = "R4322";
            newEmployee.Name = "Alex Sample";
            newEmployee.Age = 27;
            newEmployee.Designation = "Sr. Software Engineer";
            newEmployee.Department = "GSE";
            Console.WriteLine("Dynamic Created XML: \n" + newEmployee.ToString());
            (newEmployee as DynamicXmlStream).Save("Employee.xml");
            var bookReviews = DynamicXmlStream.Load(new FileStream("../../Input/BooksReview.xml",FileMode.Open),LoadOptions.None);
            Console.WriteLine("\n\nXML Namespace remover for Book review:");
            Console.WriteLine("Title Name" + bookReviews.html.head.title.Value);
            // The index follows the same zero-based convention as Customer[0], so this selects the
            // second row and then its second cell.
            Console.WriteLine("Book Price" + bookReviews.html.body.bookreview.table.tr[1].td[1].price.Value);
            Console.WriteLine("\n\n *** Dynamic CSV Reading *** \n\n");
            var readOrders = DynamicCsvStream.Load(new StreamReader("../../Input/CustomerOrder.csv"));
            Console.WriteLine("All Orders Processed: ");
            foreach (var read in readOrders)
            {
                // The same row is read three ways: by member name, by column position and by
                // header-name indexer.
                Console.WriteLine("Customer ID: {0}, Ship Date: {1}, Ship Address: {2}", read.CustomerID, read[4], read["ShipAddress"]);
            }

            Console.WriteLine("Customers in India: ");
            foreach (var ord in (readOrders as DynamicCsvStream).AsDynamicEnumerable().Where(ord => ord.ShipAddress == "India"))
            {
                string[] row  = ord.ToArray();
                Console.WriteLine(ord.CustomerName);
            }

            Console.WriteLine("Modify Ship Fright for Orders in USA and Save to different file:");
            foreach (var ord in (readOrders as DynamicCsvStream).AsDynamicEnumerable().Where(ord => ord.ShipAddress == "USA"))
            {
                // The cast to List<string> gives positional access, so row[5] is the sixth column.
                // float.Parse uses the current culture and throws on text that is not numeric.
                // Adding the double 2.42 stores a double, so "10.5" becomes 12.92.
                var row = (List<string>)ord;
                ord["ShipFreight"] = float.Parse(row[5]) + 2.42;
            }

            (readOrders as DynamicCsvStream).Save("ModifiedUSAOrders.csv");
            Console.WriteLine("Saved to ModifiedUSAOrders.csv");
            // Waits for Enter so the console window stays open.
            Console.ReadLine();

        }
    }
}
