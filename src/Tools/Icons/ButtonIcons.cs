/*
 * Every button icon property returns a new Icon loaded from the one embedded resource through
 * GetBlankIcon. No icon is cached, so each read builds a new object from a new resource stream.
 * Two reads of any properties give equal sizes but never the same instance. The form tests rely on
 * both facts: they compare sizes, and they keep the returned Icon when they need identity.
 */
using System.Drawing;

namespace Core.Tools.Icons
{
    /// <summary>
    /// Icons of the toolbar buttons. The art is missing: every icon is the blank placeholder
    /// Blank.ico embedded in the assembly.
    /// </summary>
    public static class ButtonIcons
    {
        #region Methods

        private static Icon GetBlankIcon()
        {
            // The resource name is the project's namespace, then the folder path, then the file
            // name. If the resource is not found, the stream is null and the Icon constructor
            // throws.
            return new Icon(typeof(ButtonIcons).Assembly.GetManifestResourceStream("Core.Tools.Icons.Blank.ico"));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every read builds a new Icon, so a caller that needs the same instance must keep the
        /// returned value.
        /// </summary>
        public static Icon GetAddIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetBackIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetBlueCustomIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetDeleteIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetDownIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetEditIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetFindIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetMinusIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetNewIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetOkIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetRefreshIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetSaveIcon
        {
            get { return GetBlankIcon(); }
        }

        public static Icon GetUpIcon
        {
            get { return GetBlankIcon(); }
        }

        #endregion
    }
}
