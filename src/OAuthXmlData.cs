using System;
using System.Xml.Linq;
using Diplo.Twitter;

public class OAuthXmlData : IOAuthData
{
	public OAuthXmlData()
	{

	}

	public string ConsumerKey { get; private set; }
	public string ConsumerSecret { get; private set; }

	/// <summary>
	/// Do not rely on this field being saved. It is for user use, so they
	/// can identify the file. The file name itself (or path) should be 
	/// housed on your OAuth server, so when a user logs in, you know which
	/// XML file to load to get the auth data. Otherwise, when you call Load()
	/// it won't read your ID node. It is returned here so you can test it
	/// but you should DISREGARD IT. Load it by passing the ID to Load().
	/// </summary>
	public string ID { get; private set; }
	public string ScreenName { get; set; }
	public string Token { get; set; }
	public string TokenSecret { get; set; }
	public int? UserID { get; set; }

	/// <summary>
	/// id is the XML file path. Elements are matched by name at any depth, so a later duplicate
	/// overwrites an earlier one. Returns true only if a non-empty ConsumerKey was read. A
	/// non-numeric UserID makes int.Parse throw.
	/// </summary>
	public bool Load(string id)
	{
		this.ID = id;
		bool hasData = false;
		var xml = XDocument.Load(id);
		foreach (var element in xml.Elements().Descendants())
		{
			if (element.Name == "ConsumerKey") this.ConsumerKey = element.Value;
			if (element.Name == "ConsumerSecret") this.ConsumerSecret = element.Value;
			if (element.Name == "ScreenName") this.ScreenName = element.Value;
			if (element.Name == "Token") this.Token = element.Value;
			if (element.Name == "TokenSecret") this.TokenSecret = element.Value;
			if (element.Name == "UserID")
			{
				// An empty UserID element leaves UserID as it was, which matches how Save writes a
				// null UserID.
				if (!string.IsNullOrEmpty(element.Value))
					this.UserID = int.Parse(element.Value);
			}
		}
		if (!string.IsNullOrEmpty(this.ConsumerKey)) hasData = true;
		return hasData;
	}

	/// <summary>
	/// Saves the data to the XML document with the ID that was set with the Load method
	/// </summary>
	public void Save()
	{
		// ID is set only by Load, so Save needs a prior Load.
		if (!string.IsNullOrEmpty(this.ID))
		{
			var xml = new XDocument(
						new XDeclaration("1.0", "utf-8", "yes"),
							new XElement("oauth",
								new XElement("ConsumerKey", this.ConsumerKey),
								new XElement("ConsumerSecret", this.ConsumerSecret),
								new XElement("ScreenName", this.ScreenName),
								new XElement("Token", this.Token),
								new XElement("TokenSecret", this.TokenSecret),
								new XElement("UserID", this.UserID.ToString())));
			xml.Save(this.ID);
		}
		else
		{
			throw new InvalidOperationException("Cannot save data - no ID has been set");
		}
	}
}
