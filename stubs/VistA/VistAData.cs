// Stand-in for VistA's data (part of the VistA stand-in): the RPCs of VBECS.VAL answered from a
// small XML file of its own, filtered by the RPC's parameters. It is not VistA.
using System;
using System.Collections;
using System.Xml;
using renrelio.vbecs.DAL.VistALink.OpenLibrary;

namespace VistA
{
	/// <summary>
	/// The lists of vista-data.xml and the RPCs answered from them. An answer is a list element
	/// holding the rows that match the RPC's parameters, in the shape VBECS.VAL reads.
	/// </summary>
	public class VistAData
	{
		private readonly XmlDocument _data = new XmlDocument();

		public VistAData(string dataFile)
		{
			_data.Load(dataFile);
		}

		/// <summary>
		/// The divisions a user may choose at logon; the first is the default.
		/// </summary>
		public DivisionInfoCollection GetDivisions()
		{
			DivisionInfoCollection divisions = new DivisionInfoCollection();
			foreach (XmlElement division in _data.SelectNodes("/VistAData/Divisions/Division"))
				divisions.Add(Field(division, "Ien"), Field(division, "DivisionName"), Field(division, "DivisionCode"), divisions.Count == 0);
			return divisions;
		}

		public string GetUserName(string duz)
		{
			foreach (XmlElement user in _data.SelectNodes("/VistAData/BloodBankUsers/BloodBankUser"))
				if (Field(user, "UserDUZ") == duz)
					return Field(user, "UserName");
			return "UNKNOWN,USER";
		}

		/// <summary>
		/// The result text of the RPC; null for an RPC it does not know.
		/// </summary>
		public string ExecuteRpc(RpcRequest rpc)
		{
			switch (rpc.RpcName)
			{
				case "VBECS DIVISION LOOKUP":
					return Rows("Divisions", null);
				case "VBECS BLOOD BANK USER LOOKUP":
					return Rows("BloodBankUsers", null);
				case "VBECS ACCESSION AREA LOOKUP":
					return Rows("AccessionAreas", null);
				case "VBECS HCPCS CODES LOOKUP":
					return Rows("HcpcsCodes", null);
				case "VBECS HOSPITAL LOCATION LOOKUP":
					return Rows("HospitalLocations", row => Field(row, "LocationDivision") == Text(rpc, 1));
				case "VBECS LAB ORDER LOOKUP BY UID":
					return Rows("LabOrders", row => Field(row, "SpecimenUid") == Text(rpc, 1));
				case "VBECS LAB ACCESSION UID LOOKUP":
					return Rows("LabTestResults", row => Field(row, "LabOrderNumber") == Text(rpc, 1));
				case "VBECS LABORATORY TEST LOOKUP":
					return Rows("LaboratoryTests", row => Field(row, "TestName") == Text(rpc, 1));
				case "VBECS LAB TEST RESULTS LOOKUP":
					return Rows("LabTestResults", row => IsResultAsked(rpc, row));
				case "VBECS DSS EXTRACT":
					Hashtable extract = Array(rpc, 1);
					bool complete = !String.IsNullOrEmpty(extract["TRANSACTION ID"] as string) && !String.IsNullOrEmpty(extract["DFN"] as string);
					return "<DssExtract><DssExtractResult><SuccessIndicator>" + (complete ? "1" : "0") + "</SuccessIndicator></DssExtractResult></DssExtract>";
			}
			return null;
		}

		/// <summary>
		/// A result row is asked for when its date lies in the range (yyyyMMdd, an empty end open),
		/// its division is the one asked (if any), its test is one asked (if any) and its patient
		/// is one asked.
		/// </summary>
		private static bool IsResultAsked(RpcRequest rpc, XmlElement row)
		{
			string day = Field(row, "TestDate").Substring(0, 8);
			return String.CompareOrdinal(day, Text(rpc, 1)) >= 0
				&& (Text(rpc, 2) == string.Empty || String.CompareOrdinal(day, Text(rpc, 2)) <= 0)
				&& (Text(rpc, 3) == string.Empty || Field(row, "DivisionCode") == Text(rpc, 3))
				&& (Array(rpc, 4).Count == 0 || Array(rpc, 4).ContainsValue(Field(row, "TestName")))
				&& Array(rpc, 5).ContainsValue(Field(row, "PatientDfn"));
		}

		private string Rows(string listName, Predicate<XmlElement> isAsked)
		{
			XmlElement list = (XmlElement)_data.SelectSingleNode("/VistAData/" + listName);
			XmlDocument answer = new XmlDocument();
			answer.AppendChild(answer.CreateElement(listName));
			foreach (XmlElement row in list.ChildNodes)
				if (isAsked == null || isAsked(row))
					answer.DocumentElement.AppendChild(answer.ImportNode(row, true));
			return answer.OuterXml;
		}

		private static string Field(XmlElement row, string name)
		{
			XmlNode field = row[name];
			return field == null ? string.Empty : field.InnerText;
		}

		private static string Text(RpcRequest rpc, int position)
		{
			foreach (RpcParameter parameter in rpc.Parameters)
				if (parameter.Position.ToInt32() == position && parameter is RpcStringParameter)
					return ((RpcStringParameter)parameter).Value;
			return string.Empty;
		}

		private static Hashtable Array(RpcRequest rpc, int position)
		{
			foreach (RpcParameter parameter in rpc.Parameters)
				if (parameter.Position.ToInt32() == position && parameter is RpcArrayParameter)
					return ((RpcArrayParameter)parameter).Values;
			return new Hashtable();
		}
	}
}
