// Stand-in for the LinkedIn sign-in client (LinkedINSharp): no network. The authorisation page's callback
// carries a verifier, the verifier gives the access token, and the token stands for one member, whose
// profile is made from it.
using System;
using System.Collections.Generic;
using LinkedINSharp.Model.OAuth;
using LinkedINSharp.Model.People;

namespace LinkedINSharp.Model.OAuth
{
	public class RequestToken
	{
		public string Token { get; set; }
		public string Secret { get; set; }
	}

	public class AccessToken
	{
		public string Token { get; set; }
		public string Secret { get; set; }
	}
}

namespace LinkedINSharp.Model.People
{
	public enum ProfileField
	{
		All,
	}

	public class Country
	{
		public string Code { get; set; }
	}

	public class Location
	{
		public string Name { get; set; }
		public Country Country { get; set; }
	}

	public class PhoneNumberEntry
	{
		public string PhoneNumber { get; set; }
	}

	public class Company
	{
		public string Name { get; set; }
	}

	public class Position
	{
		public string Title { get; set; }
		public Company Company { get; set; }
	}

	public class Person
	{
		public string EmailAddress { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public Location Location { get; set; }
		public List<PhoneNumberEntry> PhoneNumbers { get; set; }
		public List<Position> Positions { get; set; }
	}
}

namespace LinkedINSharp
{
	public class LinkedINRestClient
	{
		public const string AuthorizePage = "https://www.linkedin.example/uas/oauth/authorize";
		readonly AccessToken accessToken;

		public LinkedINRestClient(string consumerKey, string consumerSecret)
		{
		}

		public LinkedINRestClient(string consumerKey, string consumerSecret, AccessToken accessToken)
		{
			this.accessToken = accessToken;
		}

		static string Hash(string text)
		{
			return Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
		}

		/// <summary>A new request token and the page where the member authorises it; the page goes on to the callback.</summary>
		public Uri RequestAuthorizationToken(Uri callback, out RequestToken requestToken)
		{
			string token = Guid.NewGuid().ToString("N");
			requestToken = new RequestToken { Token = token, Secret = Hash(token).Substring(0, 16) };
			return new Uri(AuthorizePage + "?oauth_token=" + token + "&oauth_callback=" + Uri.EscapeDataString(callback.ToString()));
		}

		/// <summary>The access token of the member who authorised the request token with this verifier.</summary>
		public AccessToken RequestAccessToken(RequestToken requestToken, string verifier)
		{
			return new AccessToken { Token = Hash("member/" + verifier).Substring(0, 32), Secret = Hash(requestToken.Secret + verifier).Substring(0, 16) };
		}

		/// <summary>The profile of the member the access token stands for.</summary>
		public Person RetrieveCurrentMemberProfile(ProfileField fields)
		{
			string member = accessToken.Token.Substring(0, 8);
			return new Person
			{
				EmailAddress = "member" + member + "@linkedin.example",
				FirstName = "Member",
				LastName = member.ToUpperInvariant(),
				Location = new Location { Name = "London", Country = new Country { Code = "gb" } },
				PhoneNumbers = new List<PhoneNumberEntry>(),
				Positions = new List<Position> { new Position { Title = "Engineer", Company = new Company { Name = "Member Co" } } },
			};
		}
	}
}
