/*
 * Package holding a URL and a page body as plain get/set properties with no checks; either stays
 * null until set.
 */
using backlink.net.Package;
using System.Runtime.CompilerServices;
namespace backlink.net.Package
{
	public class RegisterPackage : IPackage
	{
		private string url;

		private string body;

		public string getUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.url;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.url = value;
			}
		}

		public string pageBody
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.body;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.body = value;
			}
		}
	}
}
