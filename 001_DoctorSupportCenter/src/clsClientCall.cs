/*
 * Holds one queued client call and, on construction, splits the raw description into a contact
 * name, a clinic name and the remaining text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DoctorSupportCenter
{
    public class clsClientCall
    {
        public string CallTime { get; set; }
        public string ClinicName { get; set; }
        public string ContactName { get; set; }
        public string NumberInQueue { get; set; }
        public string Desc { get; set; }



        public clsClientCall(string numberInQueue, string callTime, string desc)
        {
            NumberInQueue = numberInQueue;
            CallTime = callTime;
            Desc = desc;

            ParseDescription();
        }


        /// <summary>
        /// Splits Desc on commas: field 0 becomes ContactName, field 1 becomes ClinicName, field 2
        /// is dropped and the rest is rejoined as Desc. For example, "A,B,C,d,e" leaves Desc as
        /// "d,e". With fewer than three fields the constructor throws.
        /// </summary>
        private void ParseDescription()
        {
            string[] fields = Desc.Split(',');

            ContactName = fields[0];

            ClinicName = fields[1];

            List<string> descFields = fields.ToList();

            descFields.RemoveRange(0, 3);

            Desc = string.Join(",", descFields.ToArray());
        }


    }
}
