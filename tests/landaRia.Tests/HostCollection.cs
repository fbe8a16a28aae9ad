using Xunit;

/// <summary>The stand-in engine's world is static: every test runs in this one collection, one at a time.</summary>
[CollectionDefinition("host")]
public class HostCollection
{
}
