/*
 * Starts a local VistA server on this machine for the whole fixture, fed from a data file beside
 * the test assembly, and reads divisions and users from it through the VistALink connection the
 * business layer opens itself. Teardown closes that shared broker connection before stopping the
 * server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using NUnit.Framework;
using renrelio.vbecs.BOL.Models;
using renrelio.vbecs.BOL.Models.Users;
using renrelio.vbecs.BOL.Services.Users;
using renrelio.vbecs.BOL.VistALink;
using VBECS.Shared.AppServices;
using VistA;

namespace renrelio.vbecs.BOL.Tests
{
	/// <summary>
	/// Divisions and users read from the VistA stand-in through VBECS.VAL.
	/// </summary>
	[TestFixture]
	public class VistAModelsTest
	{
		private VistAServer _vista;

		[TestFixtureSetUp]
		public void StartVistA()
		{
			// The server is given one access and verify pair with its DUZ, and takes its divisions
			// and users from vista-data.xml.
			_vista = new VistAServer(IPAddress.Loopback, 18023,
				new VistAData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vista-data.xml")), "VBECS1234", "VERIFY.1234", "53311");
			_vista.Start();
		}

		[TestFixtureTearDown]
		public void StopVistA()
		{
			// The broker belongs to the process-wide connection context, so it is closed once here
			// rather than after each test.
			VistaLinkConnectionContext.Instance().VistaLinkBroker.Close();
			_vista.Stop();
		}

		[Test]
		public void DivisionDefinitionsComeFromVistA()
		{
			List<DivisionDefinitionModel> divisions = DivisionDefinitionModel.GetDivisionDefListFromVistA();

			// The divisions arrive in the order the server lists them, and index 1 is the second
			// division.
			Assert.AreEqual(new[] { "589", "589A4" }, divisions.Select(division => division.DivisionCode).ToArray());
			Assert.AreEqual("HEARTLAND EAST", divisions[1].DivisionName);
		}

		[Test]
		public void VistAUsersComeWithTheirDivisions()
		{
			Exception error = null;
			// The service hands errors to the callback instead of throwing, so the test captures
			// any error and expects none.
			List<UserModel> users = new UserService().GetAllVistAUsers(e => error = e).Users.ToList();

			Assert.IsNull(error);
			Assert.AreEqual(3, users.Count);
			Assert.AreEqual("53342", users[1].DUZ);
			Assert.AreEqual("REED,PAUL", users[1].VistAUserName);
			Assert.AreEqual("PR", users[1].Initials);

			// Users can also be fetched keyed by DUZ, and each one carries the divisions it may
			// use, which differ from user to user.
			VbecsVistAUser anna = (VbecsVistAUser)VbecsVistAUser.GetAllVistAUsersHashedByDuz()["53311"];
			Assert.IsTrue(anna.AvailableDivisionsHashedByCode.ContainsKey("589A4"));
			Assert.IsFalse(((VbecsVistAUser)VbecsVistAUser.GetAllVistAUsersHashedByDuz()["53342"]).AvailableDivisionsHashedByCode.ContainsKey("589A4"));
		}
	}
}
