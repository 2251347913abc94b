/*
 * Holds the state of a Revit import that works in a new family document built from a template
 * found for the current document. The constructor creates that family document and a
 * TransactionContainer over it, then sets the default import folder. Import is the overridable
 * step, and CompleteTransaction closes the family document and turns the abort flag into a dialog
 * result.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Document = Autodesk.Revit.DB.Document;

namespace DraviLix
{
    public class ImportData
    {
        #region Data

        /// <summary>
        /// Starts true, so CompleteTransaction returns Cancel unless this flag is cleared.
        /// </summary>
        protected bool m_bAbortTransaction;

        /// <summary>
        /// The family document created from the template, separate from m_CurDocument.
        /// </summary>
        protected Document m_ActiveDoc;

        protected Document m_CurDocument;

        protected TransactionContainer m_TransactionContainer;

        /// <summary>
        /// Default Import Folder
        /// </summary>
        protected string m_strImportFolder;

        /// <summary>
        /// Name of the import file with full path information
        /// </summary>
        protected string m_strImportFileFullName;

        protected string m_strSaveAsFileName;

        #endregion Data

        #region Properties

        public Document CurDocument
        {
            get
            {
                return m_CurDocument;
            }
        }

        public string ImportFileFullName
        {
            get { return m_strImportFileFullName; }
            set { m_strImportFileFullName = value; }
        }

        public string SaveAsFileName
        {
            get { return m_strSaveAsFileName; }
            set { m_strSaveAsFileName = value; }
        }

        public string ImportFolder
        {
            get { return m_strImportFolder; }
            set { m_strImportFolder = value; }
        }

        #endregion Properties

        #region Constructor

        public ImportData(Document _CurDocument)
        {
            m_bAbortTransaction = true;
            m_CurDocument = _CurDocument;

            String strTemplateFileFullFile = String.Empty;

            // If no template is found, the constructor stops here, and m_ActiveDoc,
            // m_TransactionContainer and the folder and file fields stay null.
            if (!ManagePlants.FindTemplateFileName(m_CurDocument, ref strTemplateFileFullFile, true))
            {
                return;
            }
            m_ActiveDoc = m_CurDocument.Application.NewFamilyDocument(strTemplateFileFullFile);
            m_TransactionContainer = new TransactionContainer(m_ActiveDoc);

            Initialize();
        }

        private void Initialize()
        {
            // The default import folder is the folder holding the running assembly.
            String AllPath = Assembly.GetExecutingAssembly().Location;
            m_strImportFolder = Path.GetDirectoryName(AllPath);
            // An empty string rather than null, so the base Import check passes until the name is
            // set to null.
            m_strImportFileFullName = String.Empty;
        }

        #endregion Constructor

        /// <summary>
        /// The base version only checks that a file name is set and returns true; it reads no file.
        /// </summary>
        public virtual bool Import()
        {
            if(m_strImportFileFullName == null)
            {
                throw new System.NullReferenceException();
            }

            return true;
        }

        public DialogResult CompleteTransaction()
        {
            DialogResult r = DialogResult.Cancel;
            // Closes the family document without saving it, so CompleteTransaction needs the
            // constructor to have found a template.
            m_ActiveDoc.Close(false);

            if (!m_bAbortTransaction)
            {
                r = System.Windows.Forms.DialogResult.OK;
            }
            return r;
        }
    }
}
