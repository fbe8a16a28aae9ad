/*
 * Reads what the host's scenes show by finding objects by path, and fails a test when the engine's
 * trace logged an exception or error.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using landaRia.Host;
using landaRia.Project;

/// <summary>What the room tests read off the scenes the host built.</summary>
public static class Look
{
	public static T Status<T>(string figure) => Host.Find(figure).GetComponent<DESfigure>().GetStatus().GetValue<T>();

	public static Transform Part(string path) => Host.Find(path).transform;

	public static bool Shown(string path) => Host.Find(path).GetComponent<Renderer>().enabled;

	/// <summary>
	/// Runs from HostTest.Dispose after each test; only lines whose text begins with lowercase
	/// exception or error count.
	/// </summary>
	public static void Clean() => Assert.DoesNotContain(Trace.Lines, l => l.StartsWith("exception") || l.StartsWith("error"));
}
