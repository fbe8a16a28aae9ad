// Stand-in for the Mono runtime's Mono.Security.ASN1, which Unity's runtime carries: not Mono.
// One DER element: its content bytes and the elements inside it. .NET's System.Formats.Asn1 does
// the decoding. The game asks for it by name alone (Type.GetType("Mono.Security.ASN1")), so it is
// handed out when that name is not found elsewhere, as Unity's runtime finds its own.
using System;
using System.Formats.Asn1;
using System.Runtime.CompilerServices;

namespace Mono.Security
{
	public class ASN1
	{
		readonly byte[] content;

		public ASN1(byte[] data)
		{
			AsnDecoder.ReadEncodedValue(data, AsnEncodingRules.DER, out int offset, out int length, out _);
			content = data.AsSpan(offset, length).ToArray();
		}

		/// <summary>The element's content bytes.</summary>
		public byte[] Value => content;

		/// <summary>The n-th element inside this one.</summary>
		public ASN1 this[int index]
		{
			get
			{
				ReadOnlySpan<byte> rest = content;
				for (int i = 0; ; i++)
				{
					AsnDecoder.ReadEncodedValue(rest, AsnEncodingRules.DER, out _, out _, out int consumed);
					if (i == index) return new ASN1(rest.Slice(0, consumed).ToArray());
					rest = rest.Slice(consumed);
				}
			}
		}

		[ModuleInitializer]
		internal static void Register() =>
			AppDomain.CurrentDomain.TypeResolve += (sender, args) => args.Name == typeof(ASN1).FullName ? typeof(ASN1).Assembly : null;
	}
}
