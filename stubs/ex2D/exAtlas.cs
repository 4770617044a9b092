// Stand-in for the ex2D sprite plug-in's atlas: the art is blank, so an atlas is just its sprites'
// names. Not ex2D's code.
using System.Collections.Generic;

public class exAtlas
{
	public readonly List<string> names;

	public exAtlas(IEnumerable<string> names) { this.names = new List<string>(names); }

	/// <summary>The sprite's index, -1 when the atlas has no sprite of that name.</summary>
	public int GetIndexByName(string name) => names.IndexOf(name);
}
