/*
 * Holds the name and description shown for created items, plus a version string read from the
 * running assembly.
 */
using System;
using System.Reflection;

namespace WQLManagementProvider
{
    public class DisplayData
    {
        private Version _ver;

        public virtual string Description { get; set; }
        public virtual string Name { get; set; }
        public virtual string Ver
        {
            get
            {
                if (null == _ver)
                {
                    _ver = Assembly.GetExecutingAssembly().GetName().Version;
                }

                return string.Format("{0}.{1}.{2}", _ver.Major, _ver.Minor, _ver.Build);
            }
        }
    }
}
