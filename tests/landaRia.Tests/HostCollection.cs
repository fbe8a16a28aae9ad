using Xunit;

/// <summary>The stand-in engine's world is static: every test runs in this one collection, one at a time.</summary>
[CollectionDefinition("host")]
public class HostCollection
{
}

/// <summary>A test that runs the game through the host: it fails on an exception or error the engine logged.</summary>
public abstract class HostTest : global::System.IDisposable
{
	public void Dispose() => Look.Clean();
}
