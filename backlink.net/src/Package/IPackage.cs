/*
 * Abstract base for packages whose Name and Content are private, so derived classes cannot read or
 * set them.
 */
namespace backlink.net.Package
{
	public abstract class IPackage
	{
		private string Name { get; set; }

		private string Content { get; set; }
	}
}
