/// <summary>
/// Serializable descriptor holding a name, tagline, description, screenshot bytes and script names;
/// the constructor leaves the last two null.
/// </summary>
[System.Serializable]
public class Descriptor {
	public byte[] screenshot;

	public string name;
	public string tagline;
	public string description;

	public string[] scriptNames;

	public Descriptor(string name, string tagLine, string description) {
		this.name = name;
		this.tagline = tagLine;
		this.description = description;
	}
}
