namespace SITES
{
	using System;
	using System.Text;

	using System.Resources;
	using System.Windows.Forms;

	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Architecture;
	using Autodesk.Revit.UI;
	using Autodesk.Revit.Attributes;

	using DraviLix;

	/// <summary>
	/// This class implements the command for setting the base toposurface.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class SetBaseToposurfaceCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for choosing the base toposurface. Unlike the Locate commands, it does not
		/// reject section views, and it ignores the result of the dialog's Run.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			// This value is never reassigned. After the version check the command always returns
			// Succeeded, even when the licence check fails, the document is a family, or an
			// exception was caught.
			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					// This runs inside the try block, so any exception it throws is shown to the
					// user as a message box rather than aborting the command.
					ApplicationUtility.VerifyProductVersion();
					// ActiveUIDocument is null when no document is open. The resulting
					// NullReferenceException is caught below and its message is shown.
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						// The transaction mode is Manual and this method starts no transaction, so
						// any model change must come from a transaction the dialog opens itself.
						SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
						dlgSetBaseToposurface.Run();
					}
					else
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("NoProjectMessage"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				// Every exception is turned into a message box. Revit therefore never sees a
				// failure from this command after the version check.
				RevitMessageBox.Show(ex.Message, ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for locating soft terrain command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class LocateSoftTerrainCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for placing soft terrain. Steps run in a fixed order: version, licence,
		/// product version, section view, project document, proposed surface, base surface.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			// Stays Succeeded on every path below, including early returns and caught exceptions.
			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("InvalidViewForImportString"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
						// The early return leaves with Succeeded and touches no topography.
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						TopographySurfaceContainer proposedTopographyContainer = null;
						FamilyInstance proposedTopographyInstance = null;
						TopographySurfaceContainer baseTopographyContainer = null;
						FamilyInstance baseTopographyInstance = null;
                        // This fills all four references in one call. The proposed pair obtained
                        // here is reused unchanged in both branches below. Only the base pair is
                        // looked up again after the dialog.
                        TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref proposedTopographyContainer, ref proposedTopographyInstance, ref baseTopographyContainer, ref baseTopographyInstance);

						//
						// If the base topography exists.
						//
						if (baseTopographyContainer != null && baseTopographyInstance != null)
						{
                            SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.SoftTerrain);
                            siteComponentCreation.Run(); 
						}
						else
						{
							// The dialog is offered only when no base was found. A cancelled
							// dialog places nothing and still returns Succeeded.
							SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
							// Run returns true only when the dialog was confirmed. On false, the
							// base lookup below is skipped.
							if (dlgSetBaseToposurface.Run())
							{
                                // This refreshes only the base references, using the choice just
                                // made in the dialog. The proposed references still hold whatever
                                // the first lookup returned.
                                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref baseTopographyContainer, ref baseTopographyInstance);

								//
								// If the base topography exists.
								//
								if (baseTopographyContainer != null && baseTopographyInstance != null)
								{
                                    // This is the same construction as the direct branch above.
                                    // The two must pass the same IxnelixID, or the feature placed
                                    // would depend on whether the dialog was shown.
                                    SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.SoftTerrain);
                                    siteComponentCreation.Run();
								}
							}
						}
					}
					else
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("NoProjectMessage"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions from the lookups, the dialog or the placement all end here and are
				// reported only by their message.
				RevitMessageBox.Show(ex.Message, ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for locating sidewalk command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class LocateSideWalkCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for placing a sidewalk. It follows the same sequence as the soft-terrain
		/// command, with IxnelixID.Sidewalk.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("InvalidViewForImportString"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
						// Leaves with Succeeded when the active view is a section. Nothing is
						// looked up or created.
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						TopographySurfaceContainer proposedTopographyContainer = null;
						FamilyInstance proposedTopographyInstance = null;
						TopographySurfaceContainer baseTopographyContainer = null;
						FamilyInstance baseTopographyInstance = null;
                        // The proposed pair filled here is passed unchanged to both placement
                        // calls below.
                        TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref proposedTopographyContainer, ref proposedTopographyInstance, ref baseTopographyContainer, ref baseTopographyInstance);

						//
						// If the base topography exists.
						//
						if (baseTopographyContainer != null && baseTopographyInstance != null)
						{
							SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.Sidewalk);
                            siteComponentCreation.Run(); 
						}
						else
						{
							SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
							if (dlgSetBaseToposurface.Run())
							{
                                // Only the base pair is refreshed after the dialog is confirmed.
                                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref baseTopographyContainer, ref baseTopographyInstance);

								//
								// If the base topography exists.
								//
								if (baseTopographyContainer != null && baseTopographyInstance != null)
								{
									// Must use the same IxnelixID as the direct branch.
									SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.Sidewalk);
                                    siteComponentCreation.Run();
								}
							}
						}
					}
					else
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("NoProjectMessage"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				RevitMessageBox.Show(ex.Message, ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for locating street command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class LocateStreetCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for placing a street. The flow matches the other Locate commands, with
		/// IxnelixID.Street.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("InvalidViewForImportString"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
						// The section-view exit returns Succeeded.
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						TopographySurfaceContainer proposedTopographyContainer = null;
						FamilyInstance proposedTopographyInstance = null;
						TopographySurfaceContainer baseTopographyContainer = null;
						FamilyInstance baseTopographyInstance = null;
                        // The proposed references come only from this call and are not refreshed
                        // after the base dialog.
                        TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref proposedTopographyContainer, ref proposedTopographyInstance, ref baseTopographyContainer, ref baseTopographyInstance);

						//
						// If the base topography exists.
						//
						if (baseTopographyContainer != null && baseTopographyInstance != null)
						{
							SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.Street);
                            siteComponentCreation.Run(); 
						}
						else
						{
							SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
							// When the dialog is cancelled, nothing is placed and no message is
							// shown.
							if (dlgSetBaseToposurface.Run())
							{
                                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref baseTopographyContainer, ref baseTopographyInstance);

								//
								// If the base topography exists.
								//
								if (baseTopographyContainer != null && baseTopographyInstance != null)
								{
									// Keep the IxnelixID identical to the one in the direct
									// branch.
									SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.Street);
                                    siteComponentCreation.Run();
								}
							}
						}
					}
					else
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("NoProjectMessage"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				RevitMessageBox.Show(ex.Message, ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for locating retaining wall command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class LocateRetainingWallCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for placing a retaining wall. The flow matches the other Locate commands,
		/// with IxnelixID.RetainingWall.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("InvalidViewForImportString"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						TopographySurfaceContainer proposedTopographyContainer = null;
						FamilyInstance proposedTopographyInstance = null;
						TopographySurfaceContainer baseTopographyContainer = null;
						FamilyInstance baseTopographyInstance = null;
                        // Fills both the proposed and the base references. The base pair may come
                        // back null, which leads to the dialog branch.
                        TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref proposedTopographyContainer, ref proposedTopographyInstance, ref baseTopographyContainer, ref baseTopographyInstance);

						//
						// If the base topography exists.
						//
						if (baseTopographyContainer != null && baseTopographyInstance != null)
						{
							SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.RetainingWall);
                            siteComponentCreation.Run(); 
						}
						else
						{
							SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
							if (dlgSetBaseToposurface.Run())
							{
                                // Re-reads the base after the dialog. The proposed references from
                                // the first call are kept.
                                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref baseTopographyContainer, ref baseTopographyInstance);

								//
								// If the base topography exists.
								//
								if (baseTopographyContainer != null && baseTopographyInstance != null)
								{
									// Uses the same IxnelixID as the direct branch.
									SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.RetainingWall);
                                    siteComponentCreation.Run();
								}
							}
						}
					}
					else
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("NoProjectMessage"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				RevitMessageBox.Show(ex.Message, ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for locating curb command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class LocateCurbCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for placing a curb. The flow matches the other Locate commands, with
		/// IxnelixID.Curb.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)

				return Autodesk.Revit.UI.Result.Failed;

			// Never changes from Succeeded after the version check.
			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("InvalidViewForImportString"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						TopographySurfaceContainer proposedTopographyContainer = null;
						FamilyInstance proposedTopographyInstance = null;
						TopographySurfaceContainer baseTopographyContainer = null;
						FamilyInstance baseTopographyInstance = null;
                        // The proposed references set here are shared by both branches below.
                        TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref proposedTopographyContainer, ref proposedTopographyInstance, ref baseTopographyContainer, ref baseTopographyInstance);

						//
						// If the base topography exists.
						//
						if (baseTopographyContainer != null && baseTopographyInstance != null)
						{
							SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.Curb);
                            siteComponentCreation.Run(); 
						}
						else
						{
							SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
							if (dlgSetBaseToposurface.Run())
							{
                                // Only the base pair is looked up again here.
                                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref baseTopographyContainer, ref baseTopographyInstance);

								//
								// If the base topography exists.
								//
								if (baseTopographyContainer != null && baseTopographyInstance != null)
								{
									// Must match the IxnelixID used in the direct branch.
									SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.Curb);
                                    siteComponentCreation.Run();
								}
							}
						}
					}
					else
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("NoProjectMessage"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				RevitMessageBox.Show(ex.Message, ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for locating parking lot command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class LocateParkingLotCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for placing a parking lot. The flow matches the other Locate commands, with
		/// IxnelixID.ParkingLot.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("InvalidViewForImportString"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						TopographySurfaceContainer proposedTopographyContainer = null;
						FamilyInstance proposedTopographyInstance = null;
						TopographySurfaceContainer baseTopographyContainer = null;
						FamilyInstance baseTopographyInstance = null;
                        // Fills the proposed and base references together. A null base pair falls
                        // through to the dialog.
                        TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref proposedTopographyContainer, ref proposedTopographyInstance, ref baseTopographyContainer, ref baseTopographyInstance);

						//
						// If the base topography exists.
						//
						if (baseTopographyContainer != null && baseTopographyInstance != null)
						{
							SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.ParkingLot);
                            siteComponentCreation.Run(); 
						}
						else
						{
							SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
							if (dlgSetBaseToposurface.Run())
							{
                                // Refreshes the base references only.
                                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref baseTopographyContainer, ref baseTopographyInstance);

								//
								// If the base topography exists.
								//
								if (baseTopographyContainer != null && baseTopographyInstance != null)
								{
									// Uses the same IxnelixID as the direct branch.
									SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.ParkingLot);
                                    siteComponentCreation.Run();
								}
							}
						}
					}
					else
					{
						RevitMessageBox.Show(ApplicationUtility.GetString("NoProjectMessage"), ApplicationUtility.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				// This handler reads the "Error" title through DraviLix.EPShared.LocalRM, while the
				// earlier messages in this method use ApplicationUtility.GetString. Both look up
				// the same key.
				RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for locating feature line command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class LocateFeatureLineCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for placing a feature line. The flow matches the other Locate commands, but
		/// every message string is read through DraviLix.EPShared.LocalRM.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						TopographySurfaceContainer proposedTopographyContainer = null;
						FamilyInstance proposedTopographyInstance = null;
						TopographySurfaceContainer baseTopographyContainer = null;
						FamilyInstance baseTopographyInstance = null;
                        // The proposed references from this call are reused unchanged after the
                        // dialog.
                        TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref proposedTopographyContainer, ref proposedTopographyInstance, ref baseTopographyContainer, ref baseTopographyInstance);

						//
						// If the base topography exists.
						//
						if (baseTopographyContainer != null && baseTopographyInstance != null)
						{
							SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.FeatureLine);
                            siteComponentCreation.Run(); 
						}
						else
						{
							SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
							if (dlgSetBaseToposurface.Run())
							{
                                // Only the base pair is refreshed after the dialog is confirmed.
                                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref baseTopographyContainer, ref baseTopographyInstance);

								//
								// If the base topography exists.
								//
								if (baseTopographyContainer != null && baseTopographyInstance != null)
								{
									// Keep the same IxnelixID as the direct branch.
									SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.FeatureLine);
                                    siteComponentCreation.Run();
								}
							}
						}
					}
					else
					{
						RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for locating point wipeout command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class LocatePointWipeoutCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for placing a point wipeout. The flow matches the other Locate commands,
		/// with IxnelixID.PointWipeout.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						TopographySurfaceContainer proposedTopographyContainer = null;
						FamilyInstance proposedTopographyInstance = null;
						TopographySurfaceContainer baseTopographyContainer = null;
						FamilyInstance baseTopographyInstance = null;
                        // The proposed references come only from this call.
                        TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref proposedTopographyContainer, ref proposedTopographyInstance, ref baseTopographyContainer, ref baseTopographyInstance);

						//
						// If the base topography exists.
						//
						if (baseTopographyContainer != null && baseTopographyInstance != null)
						{
							SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.PointWipeout);
                            siteComponentCreation.Run(); 
						}
						else
						{
							SetBaseToposurface dlgSetBaseToposurface = new SetBaseToposurface(doc);
							if (dlgSetBaseToposurface.Run())
							{
                                // Refreshes the base references only.
                                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref baseTopographyContainer, ref baseTopographyInstance);

								//
								// If the base topography exists.
								//
								if (baseTopographyContainer != null && baseTopographyInstance != null)
								{
									// Must use the same IxnelixID as the direct branch.
									SiteComponentCreation siteComponentCreation = new SiteComponentCreation(doc, proposedTopographyContainer, proposedTopographyInstance, baseTopographyContainer, baseTopographyInstance, IxnelixID.PointWipeout);
                                    siteComponentCreation.Run();
								}
							}
						}
					}
					else
					{
						RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for modifying soft terrain command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class ModifySoftTerrainCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for editing soft terrain. Unlike the Locate commands, it does no base or
		/// proposed surface lookup and offers no base dialog. The class also carries no
		/// Regeneration attribute.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			// Returned as Succeeded on every path after the version check.
			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
						// Section views are rejected here as well, with Succeeded returned.
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						//
						// Create ModifySiteComponent to modify the ixnelix selected.
						//
						ModifySiteComponent modifySiteComponent = new ModifySiteComponent(doc, IxnelixID.SoftTerrain);
						// The feature type is fixed by the IxnelixID passed to the constructor.
						// The transaction mode is Manual and none is opened here, so any model
						// change must come from a transaction that ModifySiteComponent starts.
						modifySiteComponent.Run();

					}
					else
					{
						RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions from the modification are shown only as a message box.
				RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}

	/// <summary>
	/// This class implements the command for modifying sidewalk command.
	/// </summary>
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Journaling(Autodesk.Revit.Attributes.JournalingMode.UsingCommandData)]
	public class ModifySidewalkCommand : IExternalCommand
	{
		/// <summary>
		/// Entry point for editing a sidewalk. It is the same as the soft-terrain edit command
		/// except for IxnelixID.Sidewalk.
		/// </summary>
		public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			//
			// Verify the supported versions.
			//
			if (!ApplicationUtility.IsRevitVersionValid)
				return Autodesk.Revit.UI.Result.Failed;

			Autodesk.Revit.UI.Result returnResult = Autodesk.Revit.UI.Result.Succeeded;
			try
			{
				//
				// Verify valid products.
				//
				if (DraviLix.EPShared.eplLicM_GetLicense())
				{
					ApplicationUtility.VerifyProductVersion();
					Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;

					//
					// Make sure the active view is not of type section
					// Prompt the user telling them this 
					//
					if (doc.ActiveView is ViewSection)
					{
						RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("InvalidViewForImportString"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
						// The section-view exit returns Succeeded without editing anything.
						return returnResult;
					}

					//
					// Using active document, make sure it's a project.
					//
					if (doc.IsFamilyDocument == false)
					{
						//
						// Create ModifySiteComponent to modify the ixnelix selected.
						//
						ModifySiteComponent modifySiteComponent = new ModifySiteComponent(doc, IxnelixID.Sidewalk);
						// The IxnelixID passed to the constructor fixes which feature type is
						// edited. No base surface is required beforehand.
						modifySiteComponent.Run();

					}
					else
					{
						RevitMessageBox.Show(DraviLix.EPShared.LocalRM.GetString("NoProjectMessage"), DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
					}
				}
			}
			catch (Exception ex)
			{
				// Caught exceptions are reported and the command still returns Succeeded.
				RevitMessageBox.Show(ex.Message, DraviLix.EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
			}

			//
			// Return something other than failure
			//   
			return returnResult;
		}
	}
}
