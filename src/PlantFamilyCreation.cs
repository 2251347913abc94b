/*
 * Shows a modal plant dialog for the held Revit document; DisplayUI reports whether it closed with
 * OK, though Run ignores that result.
 */
namespace DraviLix
{
	public class PlantFamilyCreation
	{
		private Autodesk.Revit.DB.Document m_CurDocument;
		
		
		public PlantFamilyCreation(Autodesk.Revit.DB.Document _CurDocument)
		{
			m_CurDocument = _CurDocument;
		}
		
		public void Run()
		{
			DisplayUI();
		}
		
        bool DisplayUI()
        {
			using (PlantViewForm theView = new PlantViewForm(m_CurDocument))
			{
				theView.ShowDialog();
				if(System.Windows.Forms.DialogResult.OK != theView.DialogResult)
					return false;
				return true;
			}
        }
        
	}
}
