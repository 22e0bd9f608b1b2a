/*
 * Describes one document to attach to a fax by ID, name and file path; FxFax sends its name, path
 * and merge flag.
 */
namespace WelsaRix.OpenApi.CommonLib
{
    public class AttachDoc
    {
        private string cpID=string.Empty;
        private string cpName=string.Empty;
        private string cpPath=string.Empty;
        /// <summary>
        /// Merging is on by default, so a new AttachDoc is merged unless IsMergeDoc is set false.
        /// </summary>
        private bool ismerge=true;

        public AttachDoc()
        {

        }

        public string CoverPageID { get => cpID; set => cpID = value; }
        public string CoverPageName { get => cpName; set => cpName = value; }
        public string CoverPagePath { get => cpPath; set => cpPath = value; }
        public bool IsMergeDoc { get => ismerge; set => ismerge = value; }
    }
}
