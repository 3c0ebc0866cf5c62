// The agency's candidate services: API.aspx?API=IAGENCY&Agency=&Request=... (sign-in and registration,
// devices, applications, CVs, referrals, expense claims and photos) and the pages allowed.aspx,
// linkedin.aspx, file.aspx and availbasic.aspx. The JSON answers carry errorCode 0 on success; 1 refuses the
// request, 2 is an unknown candidate, 3 an unknown e-mail address, 4 an e-mail address already registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;

namespace server
{
	public sealed partial class Server
	{
		/// <summary>The candidate's fields that registration stores and sign-in answers, named as in the app's JSON.</summary>
		static readonly string[] Fields = { "EmailAddress", "Password", "First_Name", "Last_Name", "Nickname", "Phone", "Citizenship", "extraStateProvince", "extraHouseNo", "extraStreetAddress", "extraCity", "extraPostCode", "extraDateOfBirth", "extraSex", "PushToken", "DeviceMD5" };
		static readonly string[] Extras = { "extraHouseNo", "extraStreetAddress", "extraCity", "extraPostCode", "extraStateProvince" };
		const string ByGuid = "SELECT * FROM Candidate WHERE AgencyID = @a AND GUID = @g";
		const string ByEmail = "SELECT * FROM Candidate WHERE AgencyID = @a AND EmailAddress = @e COLLATE NOCASE";

		public async Task<string> Api(HttpRequest request)
		{
			IFormCollection form = await Form(request);
			IQueryCollection query = request.Query;
			int agency = Number(query["Agency"]);
			string what = query["Request"];
			if (Row("SELECT AgencyID FROM Agency WHERE AgencyID = @a", "@a", agency) == null)
				return Answer(1, "Unknown agency.");
			if (what == "register")
				return Register(agency, Json(query["Register"]));
			if (what == "forgotpassword")
			{
				string email = query["email"];
				Dictionary<string, object> known = Row(ByEmail, "@a", agency, "@e", email);
				if (known == null)
					return Answer(3, "There is no account for " + email + ".");
				Keep(known, what, email, null);
				return Answer(0, "A password reminder has been sent to " + email + ".");
			}
			Dictionary<string, object> candidate = Row(ByGuid, "@a", agency, "@g", (string)query["GUID"]);
			if (candidate == null)
				return Answer(2, "Unknown candidate: please sign in again.");
			string guid = (string)candidate["GUID"];
			switch (what)
			{
				case "device":
					string device = query["DeviceMD5"];
					if (string.IsNullOrEmpty(device))
						device = Value(Json(query["Device"]), "DeviceMD5");
					if (string.IsNullOrEmpty(device))
						return Answer(1, "No device was given.");
					Run("UPDATE Candidate SET DeviceMD5 = @d WHERE GUID = @g", "@d", device, "@g", guid);
					return JsonSerializer.Serialize(new { errorCode = 0, errorMessage = string.Empty, data = new { Phone = candidate["Phone"] } });
				case "jobstatus":
					var applications = Rows("SELECT ApplicationID, JobID FROM Application WHERE GUID = @g ORDER BY ApplicationID", "@g", guid).Select(a => new
					{
						JOBID = a["JobID"],
						APPLICATIONID = a["ApplicationID"],
						statuses = Rows("SELECT Status AS status FROM Status WHERE ApplicationID = @i ORDER BY rowid", "@i", a["ApplicationID"]),
					});
					return JsonSerializer.Serialize(new { errorCode = 0, data = applications.ToList() });
				case "listcvs":
					return JsonSerializer.Serialize(new { errorCode = 0, data = Rows("SELECT ID, Name AS name FROM Received WHERE GUID = @g AND Kind = 'cv' ORDER BY ID", "@g", guid) });
				case "addcv":
					return Upload(candidate, "cv", query["FileName"], form);
				case "expenseimage2":
					return Upload(candidate, what, query["FileName"], form);
				case "SendImage":
					return Upload(candidate, what, null, form);
				case "deletecv":
					if (Run("DELETE FROM Received WHERE ID = @i AND GUID = @g AND Kind = 'cv'", "@i", Number(query["ID"]), "@g", guid) == 0)
						return Answer(1, "There is no such CV.");
					return Answer(0, "The CV has been deleted.");
				case "applyjob":
					Dictionary<string, object> job = Row("SELECT JobID FROM Job WHERE AgencyID = @a AND Reference = @r", "@a", agency, "@r", (string)query["Ref"]);
					if (job == null)
						return Answer(1, "This job is no longer open.");
					if (Row("SELECT ID FROM Received WHERE ID = @c AND GUID = @g AND Kind = 'cv'", "@c", Number(query["CVID"]), "@g", guid) == null)
						return Answer(1, "Please choose one of your CVs.");
					if (Row("SELECT ApplicationID FROM Application WHERE GUID = @g AND JobID = @j", "@g", guid, "@j", job["JobID"]) != null)
						return Answer(1, "You have already applied for this job.");
					Run("INSERT INTO Application (GUID, JobID, CVID, Filters, DeviceMD5) VALUES (@g, @j, @c, @f, @d); INSERT INTO Status (ApplicationID, Status) VALUES (last_insert_rowid(), 1)",
						"@g", guid, "@j", job["JobID"], "@c", Number(query["CVID"]), "@f", Field(form, "Filters"), "@d", (string)query["DeviceMD5"]);
					return Answer(0, "Your job application has been received.");
				case "canceljob":
					if (Run("INSERT INTO Status (ApplicationID, Status) SELECT ApplicationID, 8 FROM Application WHERE ApplicationID = @i AND GUID = @g AND ApplicationID NOT IN (SELECT ApplicationID FROM Status WHERE Status = 8)", "@i", Number(query["ID"]), "@g", guid) == 0)
						return Answer(1, "There is no open application to cancel.");
					return Answer(0, "Your application has been cancelled.");
				case "interested":
					if (Row("SELECT StoryID FROM NewStory WHERE AgencyID = @a AND StoryID = @s", "@a", agency, "@s", Number(query["ID"])) == null)
						return Answer(1, "This story is no longer available.");
					Keep(candidate, what, query["ID"], (string)query["CATID"]);
					return Answer(0, "Your interest has been noted.");
				case "settings":
					Keep(candidate, what, null, Field(form, "settings"));
					return Answer(0, "Your settings have been saved.");
				case "RefCol":
				case "RegVac":
					if (string.IsNullOrEmpty(Field(form, "Details")))
						return Answer(1, "No details were sent.");
					Keep(candidate, what, query["DeviceMD5"], Field(form, "Details"));
					return Answer(0, "Thank you, we will be in touch.");
				case "expense":
					if (Json(Field(form, "Data")) == null)
						return Answer(1, "The claim could not be read.");
					Keep(candidate, what, null, Field(form, "Data"));
					return Answer(0, "Your claim has been received.");
			}
			return Answer(1, "Unknown request.");
		}

		/// <summary>E-mail and password alone sign in (Social: the e-mail alone); the full form registers a
		/// new candidate or updates the one with that e-mail and password.</summary>
		string Register(int agency, JsonObject register)
		{
			string email = Value(register, "EmailAddress");
			string password = Value(register, "Password");
			if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
				return Answer(1, "An e-mail address and a password are needed.");
			bool full = register.ContainsKey("First_Name");
			// The full form carries the password URL-encoded inside the JSON.
			if (full)
				password = WebUtility.UrlDecode(password);
			Dictionary<string, object> candidate = Row(ByEmail, "@a", agency, "@e", email);
			if (!full)
			{
				if (candidate == null)
					return Answer(3, "There is no account for " + email + ".");
				if (Value(register, "Social") != "true" && (string)candidate["Password"] != password)
					return Answer(1, "The password is not correct.");
				return Candidate(candidate);
			}
			// The app offers a password reminder for an answer that is an e-mail address.
			if (candidate != null && (string)candidate["Password"] != password)
				return Answer(4, email);
			string guid = candidate == null ? Guid.NewGuid().ToString() : (string)candidate["GUID"];
			register["Password"] = password;
			List<string> given = Fields.Where(register.ContainsKey).ToList();
			List<object> args = new List<object> { "@GUID", guid, "@AgencyID", agency };
			foreach (string field in given)
				args.AddRange(new object[] { "@" + field, Value(register, field) });
			if (candidate == null)
				Run("INSERT INTO Candidate (GUID, AgencyID, " + string.Join(", ", given) + ") VALUES (@GUID, @AgencyID, " + string.Join(", ", given.Select(f => "@" + f)) + ")", args.ToArray());
			else
				Run("UPDATE Candidate SET " + string.Join(", ", given.Select(f => f + " = @" + f)) + " WHERE GUID = @GUID", args.ToArray());
			return Candidate(Row(ByGuid, "@a", agency, "@g", guid));
		}

		static string Candidate(Dictionary<string, object> candidate)
		{
			Dictionary<string, object> data = Fields.ToDictionary(f => f, f => candidate[f]);
			data["GUID"] = candidate["GUID"];
			data["ExtraDetails"] = new[] { Extras.ToDictionary(f => f, f => candidate[f]) };
			return JsonSerializer.Serialize(new { errorCode = 0, errorMessage = string.Empty, data });
		}

		string Upload(Dictionary<string, object> candidate, string kind, string name, IFormCollection form)
		{
			if (form == null || form.Files.Count == 0)
				return Answer(1, "No file was sent.");
			using (MemoryStream memory = new MemoryStream())
			{
				form.Files[0].CopyTo(memory);
				long id = Keep(candidate, kind, string.IsNullOrEmpty(name) ? form.Files[0].FileName : name, memory.ToArray());
				return JsonSerializer.Serialize(new { errorCode = 0, errorMessage = "The file has been received.", ID = id });
			}
		}

		/// <summary>"YES" for a candidate the agency allows, "NO" otherwise.</summary>
		public string Allowed(int agency, string guid)
		{
			Dictionary<string, object> candidate = Row(ByGuid, "@a", agency, "@g", guid);
			return candidate != null && (long)candidate["Allowed"] == 1 ? "YES" : "NO";
		}

		/// <summary>Records the candidate's LinkedIn link and adds the CV made from the LinkedIn profile.</summary>
		public string LinkedIn(IQueryCollection query)
		{
			Dictionary<string, object> candidate = Row(ByGuid, "@a", Number(query["AgencyID"]), "@g", (string)query["UserID"]);
			if (candidate == null)
				return "ERROR unknown candidate";
			Keep(candidate, "linkedin", query["SToken"], (string)query["Secret"]);
			if (Row("SELECT ID FROM Received WHERE GUID = @g AND Kind = 'cv' AND Name = 'LinkedIn Profile'", "@g", candidate["GUID"]) == null)
				Keep(candidate, "cv", "LinkedIn Profile", Encoding.UTF8.GetBytes("LinkedIn profile of " + candidate["First_Name"] + " " + candidate["Last_Name"] + ", " + candidate["EmailAddress"]));
			return "OK";
		}

		/// <summary>Stores the file behind a Dropbox link (data, with name and GUID) as the candidate's CV.</summary>
		public async Task<string> DropboxFile(HttpRequest request)
		{
			IFormCollection form = await Form(request);
			Dictionary<string, object> candidate = Row("SELECT * FROM Candidate WHERE GUID = @g", "@g", Field(form, "GUID"));
			if (candidate == null)
				return "ERROR unknown candidate";
			Uri link;
			if (!Uri.TryCreate(Field(form, "data"), UriKind.Absolute, out link) || !link.IsFile || !File.Exists(link.LocalPath))
				return "ERROR the file could not be fetched";
			Keep(candidate, "cv", Field(form, "name") ?? Path.GetFileName(link.LocalPath), File.ReadAllBytes(link.LocalPath));
			return "OK";
		}

		/// <summary>Stores the availability the app sends, every field of the request as a JSON object.</summary>
		public async Task<string> Availability(HttpRequest request)
		{
			IFormCollection form = await Form(request);
			Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (KeyValuePair<string, StringValues> field in request.Query)
				fields[field.Key] = field.Value;
			foreach (KeyValuePair<string, StringValues> field in form ?? Enumerable.Empty<KeyValuePair<string, StringValues>>())
				fields[field.Key] = field.Value;
			string guid;
			fields.TryGetValue("GUID", out guid);
			Dictionary<string, object> candidate = Row("SELECT * FROM Candidate WHERE GUID = @g", "@g", guid);
			if (candidate == null)
				return "ERROR unknown candidate";
			Keep(candidate, "availability", null, JsonSerializer.Serialize(fields));
			return "OK";
		}

		long Keep(Dictionary<string, object> candidate, string kind, string name, object data)
		{
			return (long)Row("INSERT INTO Received (AgencyID, GUID, Kind, Name, Data) VALUES (@a, @g, @k, @n, @d) RETURNING ID",
				"@a", candidate["AgencyID"], "@g", candidate["GUID"], "@k", kind, "@n", name, "@d", data)["ID"];
		}

		static async Task<IFormCollection> Form(HttpRequest request)
		{
			return request.HasFormContentType ? await request.ReadFormAsync() : null;
		}

		static string Field(IFormCollection form, string name)
		{
			return form == null ? null : (string)form[name];
		}

		static JsonObject Json(string text)
		{
			try
			{
				return string.IsNullOrEmpty(text) ? null : JsonNode.Parse(text) as JsonObject;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static string Value(JsonObject json, string key)
		{
			JsonNode node = json == null ? null : json[key];
			return node == null ? null : node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
		}

		static string Answer(int code, string message)
		{
			return JsonSerializer.Serialize(new { errorCode = code, errorMessage = message });
		}
	}
}
