/*
 * Abstract base for school info detail screens. Title, Icon, ImageUrl and Description must be
 * supplied, while Headline and Cells default to null.
 */
using ELDANOR.App.Core.ViewModels.Base;

namespace ELDANOR.App.Core.ViewModels.SchoolInfo
{
	public abstract class SchoolInfoDetailsViewModel : ViewModel
	{
		public abstract string Title { get; }
		public abstract string Icon { get; }
		public abstract string ImageUrl { get; }
		public abstract string Description { get; }

		public virtual string Headline { get; } = null;
		public virtual SchoolInfoDetailCell[] Cells { get; } = null;
	}
}
