using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using SITES.Utilities;
using System.Collections.ObjectModel;

namespace DraviLix
{
   /// <summary>
   /// Runs one assign/unassign session for either a planting mix or a patio/walkway family, chosen
   /// by the CreateDialogType passed to the constructor. One TransactionContainer container is shared across
   /// every model change in the session, and the form reads this object back through its public
   /// properties.
   /// </summary>
   public class CreatePlantMix
   {
      private Document m_Document = null;
      private List<FamilySymbol> m_ListOfInstance = null;

      private PlantMixForm m_PlantMixForm = null;
      private string m_strIxnelixID = null;
      private string m_strPlantOrPatioWalkText = null;

      private CreateDialogType m_CreateDialogType = CreateDialogType.PlantMix;

      /// <summary>
      /// A shared transaction container for all the model-changing operations in this command.
      /// </summary>
      private TransactionContainer m_TransactionContainer;

      #region Class Constructor
      public CreatePlantMix(CreateDialogType _CreateDialogType, Document _CurDocument)
      {
         m_CreateDialogType = _CreateDialogType;

         if (m_CreateDialogType == CreateDialogType.PlantMix)
         {
            // The ID string is the enum value padded to three digits, so an enum value of 7 gives
            // "007". Matching against the family's IxnelixID parameter is case-insensitive text,
            // so the width has to agree with the value stored in the families.
            m_strIxnelixID = Convert.ToInt32(IxnelixID.PlantMix).ToString("000");
            m_strPlantOrPatioWalkText = EPShared.LocalRM.GetString("PlantMixMessage");
         }
         else
         {
            m_strIxnelixID = Convert.ToInt32(IxnelixID.PatioWalk).ToString("000");
            m_strPlantOrPatioWalkText = EPShared.LocalRM.GetString("PatioWalkString");
         }

         m_Document = _CurDocument;

         // This is the only container this class creates. The loops in DisplayUI and
         // SelectPlantMix commit or roll it back after each pick, so a second container would
         // split those steps apart.
         m_TransactionContainer = new TransactionContainer(m_Document);

         m_ListOfInstance = new List<FamilySymbol>();
      }
      #endregion

      #region Public Methods
      /// <summary>
      /// Runs the whole modal flow. The bool result of DisplayUI is thrown away here.
      /// </summary>
      public void Run()
      {
         DisplayUI();
      }
      #endregion

      /// <summary>
      /// Returns true only when the final dialog closes with OK after a last pick. Cancel on the
      /// first dialog, or on any dialog shown after Apply, returns false. Any pick committed by an
      /// earlier Apply stays committed.
      /// </summary>
      private bool DisplayUI()
      {
         this.PopulateFamilySymbolList();

         /* If there are no Plant Mix / Patio Walk Families loaded, then give the user 3 options
          * 1. Load the default family 
          * 2. Go to the Family Manager Dialog to Load a Family
          * 3. Continue to the UI without a Plant Mix / Patio Walk Family loaded
          */
         if (m_ListOfInstance.Count == 0)
         {
            // The order of the options is load default, open manager, continue. The answer is
            // matched by comparing localized text, not by position, so these resource keys must
            // stay in step with the branches below.
            List<String> lstOfOptions = new List<string>();
            lstOfOptions.Add(EPShared.LocalRM.GetString("LoadDefaultFamilyOption"));
            string strMessage = string.Empty;
            string strDefaultFamilyName = string.Empty;

            if (m_CreateDialogType == CreateDialogType.PlantMix)
            {
               strMessage = EPShared.LocalRM.GetString("PlantMixFamilyNotLoadedMessage");
               strDefaultFamilyName = "Sample Plant Mix - Turf mix.rfa";
               lstOfOptions.Add(EPShared.LocalRM.GetString("LaunchPlantMixFamilyManagerOption"));
            }
            else
            {
               strMessage = EPShared.LocalRM.GetString("PatioWalkFamilyNotLoadedMessage");
               strDefaultFamilyName = "Sample Concrete Patio with Edging.rfa";
               lstOfOptions.Add(EPShared.LocalRM.GetString("LaunchPatioWalkFamilyManagerOption"));
            }
            lstOfOptions.Add(EPShared.LocalRM.GetString("ContinueWOLoadFamilyOption"));

            // The enum name is upper-cased and passed as the form's second argument, for example
            // "PLANTMIX" or "PATIOWALK".
            WarningOptionsForm wOptionForm = new WarningOptionsForm(m_Document.PathName,
                                                                    System.Enum.GetName(typeof(CreateDialogType), (int)m_CreateDialogType).ToUpper(),
                                                                    strMessage, lstOfOptions);
            wOptionForm.ShowDialog();
            if (wOptionForm.DialogResult == DialogResult.OK)
            {
               if (string.Compare(wOptionForm.WarningOption, EPShared.LocalRM.GetString("LoadDefaultFamilyOption"), true) == 0)
               {
                  Family pFamListOrSingle = null;
                  // get the absolute path of the family
                  string strFullFilePath = string.Empty;

                  // When the default family file cannot be found, nothing is loaded and no
                  // transaction is started. Flow then falls through to the empty-list warning
                  // below.
                  if (RevitUtility.GetFullFamilyFilenameIfExist(strDefaultFamilyName,
                                                                ref strFullFilePath) == true)
                  {
                     if (m_CreateDialogType == CreateDialogType.PlantMix)
                        m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantMixFamilyTransaction") + Path.GetFileName(strFullFilePath));
                     else
                        m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPatioWalkFamilyTransaction") + Path.GetFileName(strFullFilePath));

                     // Loads the family inside the shared transaction. The loaded family is then
                     // used to fill the list directly instead of querying the document again, so
                     // every symbol of that family is added, not just one per family.
                     RevitUtility.LoadFamily(m_Document, strFullFilePath, out pFamListOrSingle, true, ref m_TransactionContainer);

                     m_TransactionContainer.Commit();

                     // GetFamilySymbolIds is called twice, once to check it and once to loop over
                     // it. A family that did not load leaves the list empty.
                     if (pFamListOrSingle != null && pFamListOrSingle.GetFamilySymbolIds() != null)
                     {
                        foreach (ElementId elemId in pFamListOrSingle.GetFamilySymbolIds())
                        {
                           FamilySymbol pFamSymOfFamily = m_Document.GetElement(elemId) as FamilySymbol;
                           if (pFamSymOfFamily != null)
                           {
                              m_ListOfInstance.Add(pFamSymOfFamily);
                           }
                        }
                     }
                  }
               }
               else if (string.Compare(wOptionForm.WarningOption, EPShared.LocalRM.GetString("LaunchPlantMixFamilyManagerOption"), true) == 0 ||
                        string.Compare(wOptionForm.WarningOption, EPShared.LocalRM.GetString("LaunchPatioWalkFamilyManagerOption"), true) == 0)
               {
                  DialogType dialogType = DialogType.PlantMix;
                  if (m_CreateDialogType == CreateDialogType.PatioWalk)
                     dialogType = DialogType.Patio;
                  // The list is refreshed after the manager closes, whatever the user did in it,
                  // so it reflects anything loaded or removed there.
                  using (PlantMixFamilyManager frmPlantMixFamilyMgr = new PlantMixFamilyManager(dialogType, m_Document))
                  {
                     frmPlantMixFamilyMgr.ShowDialog();
                     PopulateFamilySymbolList();
                  }
               }
            }
         }

         // If the user has chosen not to load the default family or the default family does not load, show the warning
         if (m_ListOfInstance.Count == 0)
         {
            // This is only a warning. The assignment form still opens with an empty list, and
            // SelectPlantMix offers a file picker when no symbol is selected.
            RevitMessageBox.Show(EPShared.LocalRM.GetString("NoFamiliesGenericMessage"),
                                    EPShared.LocalRM.GetString("Warning"),
                                    System.Windows.Forms.MessageBoxIcon.Warning);
         }

         // instantiate and open the dialog box 
         m_PlantMixForm = new PlantMixForm(this);
         // The form reads PlantMixFamilyList through this object while it is shown, so
         // m_ListOfInstance has to be filled before this call.
         m_PlantMixForm.ShowDialog();


         // if the dialog returns with the OK button
         if (m_PlantMixForm.DialogResult == System.Windows.Forms.DialogResult.OK)
         {
            // while the apply button was pressed
            while (m_PlantMixForm.ApplyStatus == true)
            {
               // continue, choosing another family instance until the ok or cancel button is pressed
               if (SelectPlantMix(m_PlantMixForm.RegionName) == true)
               {
                  // if sel operation successful - commit, call selectPlantMix
                  m_TransactionContainer.Commit();
               }
               else
               {
                  // if operation not successful reject changes call selectPlantMix
                  m_TransactionContainer.Rollback();
               }

               // to prepare for the next iteration
               m_PlantMixForm = new PlantMixForm(this);
               // A new form is created for each round because ApplyStatus, RegionName and
               // AssignRegion are read from the latest instance. SelectPlantMix reads
               // m_PlantMixForm directly, so this field has to point at the form that was just
               // shown.
               m_PlantMixForm.ShowDialog();

               //so if user pressed cancel close the dialog
               if (m_PlantMixForm.DialogResult != System.Windows.Forms.DialogResult.OK)
                  return false;
               // else do while apply button is pressed
            }

            // stop because ok button pressed - call Select mix one last time
            // and commit if successful, rollback if unsuccesful

            if (SelectPlantMix(m_PlantMixForm.RegionName) == true)
            {
               // if sel operation successful - commit
               m_TransactionContainer.Commit();
            }
            else
            {
               // if operation not successful reject changes
               m_TransactionContainer.Rollback();
            }

            // return from the function
            return true;
         }

         return false;
      }

      /// <summary>
      /// Asks the user to pick a filled region or subregion. It then either replaces or unassigns
      /// the hidden generic-model instance tied to that element by UniqueId, or places a new one.
      /// When it returns true the caller commits, and when it returns false the caller rolls back.
      /// </summary>
      private Boolean SelectPlantMix(String _strRegionName)
      {
         // region or subregion type for selected object
         String strRegionOrSubRegionType = string.Empty;

         // list of generic model family instances
         List<Element> plantMixFamElemList = new List<Element>();

         //A reference indicating the object selected
         Reference pReference = null;

         // Cancelling the pick returns false. The caller then calls Rollback even though no
         // transaction was started in this call.
         try
         {
            // Allow only to pick subregion or filled region
            UIDocument pUiDocument = new UIDocument(m_Document);
            pReference = pUiDocument.Selection.PickObject(ObjectType.Element, EPShared.LocalRM.GetString("PickRegionSubRegionMessage"));
         }
         catch (Autodesk.Revit.Exceptions.OperationCanceledException)
         {
            RevitMessageBox.Show(EPShared.LocalRM.GetString("NoObject"),
                                    EPShared.LocalRM.GetString("Error"),
                                    System.Windows.Forms.MessageBoxIcon.Error);
            return false;
         }
         if ((pReference != null) && (m_Document.GetElement(pReference) != null))
         {
            Element pElement = null;
            pElement = m_Document.GetElement(pReference);
            strRegionOrSubRegionType = pElement.Name;
            // The region type is recognized by comparing the element's Name with localized
            // strings, not by class or category. This means it depends on the UI language matching
            // the resources.
            if ((string.Compare(strRegionOrSubRegionType, EPShared.LocalRM.GetString("DetailFilledRegionElementName"), true) == 0) ||
                (string.Compare(strRegionOrSubRegionType, EPShared.LocalRM.GetString("SubRegionElement"), true) == 0))
            {
               string strUniqID = pElement.UniqueId;

               // find the existing generic model family instance
               // if there is one - remove that instance
               // check if there is instance - remove it else break

               Parameter IxnelixIDParameter = null;

               // get the family instances and store them in a list
               FilteredElementCollector pInstanceCollector = new FilteredElementCollector(m_Document);
               // Gets generic-model instances whose type carries this dialog's IxnelixID. A type
               // that lacks the parameter is skipped, because of the null check inside the where
               // clause.
               pInstanceCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

               FamilyInstance FindFamilyInstance = null;
               var searchList = from CurrentElement in pInstanceCollector
                                where ((FindFamilyInstance = CurrentElement as FamilyInstance) != null &&
                                       (IxnelixIDParameter = FindFamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null &&
                                       string.Compare(IxnelixIDParameter.AsString(), m_strIxnelixID, true) == 0)
                                select CurrentElement;
               plantMixFamElemList = searchList.ToList<Element>();

               // Deleting the elements should be wrapped in a transaction
               if (m_CreateDialogType == CreateDialogType.PlantMix) m_TransactionContainer.Start(EPShared.LocalRM.GetString("AssignPlantMixTransaction"));
               else m_TransactionContainer.Start(EPShared.LocalRM.GetString("AssignPatioWalkTransaction"));

               Parameter uniqueIDParam = null;

               // for each model based in the family list
               foreach (Element elem in plantMixFamElemList)
               {

                  // look for the parameter unique id and try to match it with the unique id of the selected element
                  FamilyInstance pFamInstanceToRemove = elem as FamilyInstance;
                  if ((pFamInstanceToRemove != null) && (pFamInstanceToRemove.Category != null))
                  {
                     if (pFamInstanceToRemove.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                     {   // find the unique id of the family by going in to the symbol
                        IxnelixIDParameter = pFamInstanceToRemove.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                        if (IxnelixIDParameter != null)
                        {
                           if (String.Compare(IxnelixIDParameter.AsString(), m_strIxnelixID, true) == 0)
                           {
                              // find the region name
                              Parameter pRegionParam = pFamInstanceToRemove.LookupParameter(RevitParameters.RegionNameGenericModelFamilyParameter);
                              // if the region name is already assigned show that the name exists
                              if (pRegionParam != null)
                                 if (m_PlantMixForm.AssignRegion == true)
                                    if (String.Compare(pRegionParam.AsString(), _strRegionName, true) == 0)
                                    {
                                       RevitMessageBox.Show(_strRegionName + " " + EPShared.LocalRM.GetString("_RegionNameAlreadyAssigned_Message") + " " + pElement.Name,
                                           EPShared.LocalRM.GetString("Error"),
                                           System.Windows.Forms.MessageBoxIcon.Error);
                                       // The same region name already exists on another instance
                                       // of this kind, so the assignment is refused. This happens
                                       // before any delete, so nothing needs undoing.
                                       return false;
                                    }

                              // find matching unique id
                              uniqueIDParam = pFamInstanceToRemove.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                              // if the unique id and the selected object's unique ID match try to display a dialog and remove the instance
                              if (uniqueIDParam != null)
                                 if (String.Compare(uniqueIDParam.AsString(), strUniqID, true) == 0)
                                 {
                                    // If the instance has no region name parameter, the element's
                                    // type name is used in the prompt instead.
                                    string strPreviousRegion = strRegionOrSubRegionType;

                                    // show a diaog to the user and find out whether or not to remove
                                    if (pRegionParam != null)
                                       strPreviousRegion = pRegionParam.AsString();

                                    if (m_PlantMixForm.AssignRegion == true)
                                    {

                                       // Replacing means deleting the old instance first. The new
                                       // one is placed after the loop, in the same outer
                                       // transaction, so answering No leaves the model unchanged.
                                       DialogResult result = RevitMessageBox.Show(EPShared.LocalRM.GetString("OverWrite_Message") + m_strPlantOrPatioWalkText +
                                                                                    EPShared.LocalRM.GetString("_AssignTo_Message") + strPreviousRegion + "?",
                                                                                    EPShared.LocalRM.GetString("Warning"),
                                                                                    System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                                    System.Windows.Forms.MessageBoxIcon.Warning);
                                       if (result == DialogResult.No)
                                          return false;

                                       // call remove family instance and commit or rollback - see if the instance got deleted
                                       // Delete the element within a transaction scope:
                                       m_TransactionContainer.BeginTransaction();
                                       m_Document.Delete(pFamInstanceToRemove.Id);
                                       m_TransactionContainer.EndTransaction();
                                    }
                                    else
                                    {
                                       DialogResult result = RevitMessageBox.Show(EPShared.LocalRM.GetString("Unassign_Message") + m_strPlantOrPatioWalkText +
                                                                                    EPShared.LocalRM.GetString("_From_Message") + strPreviousRegion + "?",
                                                                                    EPShared.LocalRM.GetString("Warning"),
                                                                                    System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                                    System.Windows.Forms.MessageBoxIcon.Warning);
                                       if (result == DialogResult.Yes)
                                       {
                                          // Delete the element within a transaction scope:
                                          m_TransactionContainer.BeginTransaction();
                                          m_Document.Delete(pFamInstanceToRemove.Id);
                                          m_TransactionContainer.EndTransaction();

                                          // Unassigning ends the whole pick here. A true result
                                          // makes the caller commit the delete.
                                          return true;
                                       }
                                       else
                                          return false;
                                    }
                                 }

                           }
                        }
                     }
                  }
               }

               // Assign mode is reached after any earlier instances for this element have been
               // deleted. With no matching instances, this goes straight to placement.
               if (m_PlantMixForm.AssignRegion == true)
               {
                  // check if the family is loaded and that it is loaded once
                  // if loaded once call setFamilyInstance
                  FamilySymbol pFamSymbol = m_PlantMixForm.SelectedFamilySymbol;
                  if (pFamSymbol == null)
                  {
                     using (OpenFileDialog openDialog = new OpenFileDialog())
                     {
                        openDialog.Title = m_strPlantOrPatioWalkText + EPShared.LocalRM.GetString("_FamilyNotLoaded_Message") +
                                                                     m_strPlantOrPatioWalkText + EPShared.LocalRM.GetString("_FamilyFileMessage");

                        openDialog.RestoreDirectory = true;
                        openDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");

                        bool bLoadSuccessful = false;
                        DialogResult result = DialogResult.OK;
                        // The file picker keeps showing until a load succeeds or the user cancels.
                        // An SEHException whose message matches the external-component text shows
                        // an error and asks again. Any other SEHException also loops, but shows no
                        // message.
                        while (result != DialogResult.Cancel)
                        {
                           result = openDialog.ShowDialog();
                           if (result != DialogResult.Cancel)
                           {
                              try
                              {
                                 bLoadSuccessful = RevitUtility.LoadFamily(m_Document, openDialog.FileName, true, ref m_TransactionContainer);
                                 break;
                              }
                              catch (SEHException pSehException)
                              {
                                 bLoadSuccessful = false;
                                 if (String.Compare(pSehException.Message, EPShared.LocalRM.GetString("ExternalComponentExceptionMessage"), true) == 0)
                                 {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("FamilyCannotbeLoadedPickanother_Message") + m_strPlantOrPatioWalkText +
                                                           EPShared.LocalRM.GetString("_FamilyFileMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);

                                 }
                              }
                           }
                        }
                        if (bLoadSuccessful == false)
                        {
                           RevitMessageBox.Show(m_strPlantOrPatioWalkText + EPShared.LocalRM.GetString("_FamilyCannotBePlaceMessage"),
                                                   EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                           // Returning false makes the caller roll back, which also undoes any
                           // replace-delete made above.
                           return false;
                        }
                        // after load - call find family instance
                        pFamSymbol = FindFamilySymbol();
                     }
                  }

                  // Added this to alert users of missing Linear Data.
                  if (pFamSymbol != null)
                  {
                     int nPathWalk = 0;
                     Parameter PathWalkParameter = pFamSymbol.LookupParameter(RevitParameters.EdgePathWalkFamilyParameter);
                     if (PathWalkParameter != null)
                     {
                        nPathWalk = PathWalkParameter.AsInteger();
                     }

                     // The warning is shown only for filled regions whose type has the edge
                     // parameter set to 1. It is a warning only, and placement still goes ahead.
                     if (String.Compare(strRegionOrSubRegionType, EPShared.LocalRM.GetString("DetailFilledRegionElementName"), true) == 0 &&
                         nPathWalk == 1)
                     {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoLinearFootageMessage"),
                                                EPShared.LocalRM.GetString("Warning"),
                                                MessageBoxIcon.Warning);
                     }
                  }

                  return SetFamilyInstance(pElement, pFamSymbol, _strRegionName, strUniqID);
               }
               else
               {
                  // This branch is reached when unassign mode found no instance for the picked
                  // element. It shows an error but still falls through to return true, so the
                  // caller commits.
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("RegionSelectedNotAssignedMessage"),
                                          EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
              }
            }
            else
            {
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NoRegion"),
                                       EPShared.LocalRM.GetString("Error"),
                                       System.Windows.Forms.MessageBoxIcon.Error);
               return false;
            }
         }
         return true;
      }


      /// <summary>
      /// Returns the first symbol whose IxnelixID matches, or null when there is none.
      /// </summary>
      private FamilySymbol FindFamilySymbol()
      {
         FamilySymbol pFModelInstance = null;
         List<FamilySymbol> pPlantMixINstanceList = LoadFamilySymbols(true);
         if (pPlantMixINstanceList.Count > 0)
         {
            // all instances should be from the same family - if there is one family
            pFModelInstance = pPlantMixINstanceList[0];
         }
         return pFModelInstance;
      }

      public void PopulateFamilySymbolList()
      {
         m_ListOfInstance = LoadFamilySymbols(false);
      }

      /// <summary>
      /// Collects generic-model types with this dialog's IxnelixID and keeps one symbol per family
      /// name, compared case-insensitively. When _bFindFirstSymbol is true it stops after the first
      /// match, giving at most one entry. An empty list means no such family is loaded.
      /// </summary>
      private List<FamilySymbol> LoadFamilySymbols(bool _bFindFirstSymbol)
      {
         List<FamilySymbol> listOfPlantMixFamilies = new List<FamilySymbol>();

         Parameter IxnelixIDParameter = null;

         FilteredElementCollector pSymbolCollector = new FilteredElementCollector(m_Document);
         pSymbolCollector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel);

         var Families = from CurrentElement in pSymbolCollector
                        where ((IxnelixIDParameter = CurrentElement.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null &&
                               String.Compare(IxnelixIDParameter.AsString(), m_strIxnelixID, true) == 0)
                        select CurrentElement;

         // Lookup parameter can return null - in this case the condition should return false

         List<Element> collElements = Families.ToList<Element>();

         // later on the collection will be filtered to match PlantMix and PatioWalk families

         FamilySymbol FamilySymbolInstance = null;
         // Here the flag being true means a duplicate was found, so the symbol is skipped.
         bool bAddOption = false;

         foreach (Element CurrentElement in collElements)
         {
            FamilySymbol _FamilySymbol = CurrentElement as FamilySymbol;

            if (_FamilySymbol != null && _FamilySymbol.Category != null && _FamilySymbol.Family != null)
            {
               if (_FamilySymbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
               {
                  // find the unique id of the family by going in to the symbol
                  IxnelixIDParameter = _FamilySymbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                  if (IxnelixIDParameter != null)
                  {
                     if (String.Compare(IxnelixIDParameter.AsString(), m_strIxnelixID, true) == 0)
                     {
                        //check if an eqaul family already exists in the list
                        //if one does dont add it
                        bAddOption = false;
                        for (int ictrFamList = 0; ictrFamList < listOfPlantMixFamilies.Count; ictrFamList++)
                        {
                           FamilySymbolInstance = listOfPlantMixFamilies[ictrFamList];
                           if (String.Compare(FamilySymbolInstance.Family.Name, _FamilySymbol.Family.Name, true) == 0)
                           {
                              bAddOption = true;
                              break;
                           }
                        }
                        if (bAddOption == false)
                        {
                           listOfPlantMixFamilies.Add(_FamilySymbol);
                        }

                        // if first symbol is to be found - crea down out of cont.
                        if (_bFindFirstSymbol == true)
                        {
                           break;
                        }
                     }
                  }
               }
            }
         }

         return listOfPlantMixFamilies;
      }

      /// <summary>
      /// Places the instance at the origin, hosted on the picked element, then hides it in the
      /// active view. It writes the region name and the element's UniqueId to the instance so later
      /// picks can find it again. A null symbol returns false without any change.
      /// </summary>
      private Boolean SetFamilyInstance(
                                          Element _Element,
                                          FamilySymbol _FamilySymobl,
                                          String _strRegionName,
                                          String _strUniqueID)
      {
         bool bSetStatus = false;

         Parameter pRegionNameParameter = null;
         Parameter pUniqueIDParameter = null;

         FamilyInstance pFamilyInstance = null;

         // if the family symbol is not null
         if (_FamilySymobl != null)
         {
            // xyz is zero and the filled region - should be replaced with the seelcted object's surface area   
            // add third transaction for phase placement - using seperate code base

            // find the point on the surfacein which the point is found
            pFamilyInstance = RevitUtility.NewFamilyInstance(m_Document,
                                                         new XYZ(0, 0, 0),
                                                         _FamilySymobl,
                                                         _Element,
                                                      null,
                                                      Autodesk.Revit.DB.Structure.StructuralType.NonStructural,
                                                      ref m_TransactionContainer);

            // hide the object
            ElementSet pElementSet = new ElementSet();
            // The instance is hidden only in the view that is active now. Other views still show
            // it.
            pElementSet.Insert(pFamilyInstance);
            m_Document.ActiveView.HideElements(ElementSetConverter.ToIDList(pElementSet));

            pRegionNameParameter = pFamilyInstance.LookupParameter(RevitParameters.RegionNameGenericModelFamilyParameter);
            if (pRegionNameParameter != null)
            {
               if (pRegionNameParameter.IsReadOnly == false)
               {
                  // A read-only or missing parameter is skipped without any message, and the
                  // method still reports success. If the UniqueId is not written, later picks
                  // cannot find this instance to replace or remove it.
                  pRegionNameParameter.Set(_strRegionName);
               }
            }

            pUniqueIDParameter = pFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
            if (pUniqueIDParameter != null)
            {
               if (pUniqueIDParameter.IsReadOnly == false)
               {
                  pUniqueIDParameter.Set(_strUniqueID);
               }
            }

            bSetStatus = true;

            RevitMessageBox.Show(m_strPlantOrPatioWalkText + EPShared.LocalRM.GetString("_AssignFor_Message") + _strRegionName,
                                    EPShared.LocalRM.GetString("InformationString"),
                                    System.Windows.Forms.MessageBoxIcon.Information);
         }
         return bSetStatus;
      }

      #region Public Properties
      public string IxnelixIDValue
      {
         get { return m_strIxnelixID; }
      }

      public string PlantOrPatioWalkText
      {
         get { return m_strPlantOrPatioWalkText; }
      }

      public string FormText
      {
         get { return EPShared.LocalRM.GetString("Assign_Message") + m_strPlantOrPatioWalkText; }
      }

      public CreateDialogType CreateDialogType
      {
         get { return m_CreateDialogType; }
      }

      public ReadOnlyCollection<FamilySymbol> PlantMixFamilyList
      {
         get
         {
            // This wraps the current list without copying it. A later PopulateFamilySymbolList
            // swaps in a new list, so a wrapper handed out earlier keeps showing the old one.
            return new ReadOnlyCollection<FamilySymbol>(m_ListOfInstance);
         }
      }

      #endregion

      #region Document Properties
      public Document Document
      {
         get { return m_Document; }
      }

      public TransactionContainer TransactionContainer
      {
         get { return m_TransactionContainer; }
         // The form can replace the shared container. Later Start, Commit and Rollback calls then
         // use the new one.
         set { m_TransactionContainer = value; }
      }
      #endregion
   }

}
