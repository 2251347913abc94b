/*
 * Reads a LandXML file into surface and alignment objects for Revit, in two stages.
 * ParseLandXMLSurfaces and ParseLandXMLAlignments scan the whole document once. They build lists
 * that hold names, units and summary values, and they add a numeric suffix to repeated names.
 * ParseLandXMLSurfacePoints and ParseLandXMLAlignmentSegments then take one item from those lists
 * at a time. Each reloads the file, finds the item's node again by rebuilding the same suffixed
 * names, and fills in its points, or its start point, lines and curves, converted to decimal feet.
 * The first of those per-item calls builds the CgPoint dictionary, and later calls of either kind
 * reuse it; the spiral counter and flag carry one warning across alignment calls.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.UI;
using System.Xml.Linq;

namespace DraviLix
{
    /// <summary>
    /// Keeps the file name and the parse results as instance state, so one parser object serves a
    /// whole import. The constructor reads nothing. Every public parse method opens the file itself
    /// with XmlDocument.Load, so the file must still exist and be readable when the per-item
    /// methods run after the list methods.
    /// </summary>
    public class LandXMLParser
    {
        /// <summary>
        /// convert angle measures in grads to radians
        /// </summary>
        public const double EPC_GRADS_TO_RADIANS = 0.015707963267948967;

        // parsed xml items
        private string m_strFileName = String.Empty;

        // list containing surface objects
        private List<LandXMLSurface> m_Surfaces;

        // list containing alignment objects
        private List<LandXMLAlignment> m_Alignments;

        // keeps track of surface spiral message count
        private int m_nSpiralMessageCount;
        // keeps track if surface has a spiral
        private bool m_bHasSpiral;

        /// <summary>
        /// CgPoint records keyed by integer, filled by ParseCgPnts from every CgPoints element in
        /// the file. Coordinates are stored as read, in file units, and each caller converts a
        /// point when it uses it. Once built, the same dictionary serves both surface points and
        /// alignment segments.
        /// </summary>
        private Dictionary<int, CgPoint> m_CgPntList;

        #region Constructors

        /// <summary>
        /// parsing constructor
        /// </summary>
        /// <param name="_strFileName">_strFileName</param>
        public LandXMLParser(string _strFileName)
        {
            // Both lists start empty here. The two list-building methods only append to them and
            // never clear them. A second call of ParseLandXMLSurfaces on the same parser therefore
            // adds every point-holding surface again, and the duplicate check gives the new copies
            // numeric suffixes.
            m_Surfaces = new List<LandXMLSurface>();
            m_Alignments = new List<LandXMLAlignment>();

            m_strFileName = _strFileName;
            // Null means the CgPoint dictionary has not been built yet. ParseLandXMLSurfacePoints
            // and ParseLandXMLAlignmentSegments test for null and build it on first use. The
            // CgPoints section is therefore parsed, and its progress window shown, once per parser
            // object rather than once per item.
            m_CgPntList = null;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Builds m_Surfaces in one pass and reads no coordinates. Units are collected first
        /// because each surface copies them. Each Surface element then gets its name, description
        /// and Definition statistics, and a Pnt count summed over all its Pnts children. A kept
        /// object carries XMLSurfaceName, which ParseLandXMLSurfacePoints needs to find the same
        /// node later, and LinearUnit, which decides how its points are converted.
        /// </summary>
        public void ParseLandXMLSurfaces()
        {
            char[] MyChar = { ' ' };

            XmlDocument xmlSurfaceDoc = new XmlDocument();
            // XmlDocument.Load throws when the file does not exist or is not well-formed XML.
            // Nothing is caught here, so the exception reaches the caller before m_Surfaces is
            // touched.
            xmlSurfaceDoc.Load(m_strFileName);

            #region Units

            // GetElementsByTagName matches element names exactly, case respected, anywhere in the
            // document. The String.Compare checks used below for attribute and child names ignore
            // case.
            XmlNodeList unitsNodeList = xmlSurfaceDoc.GetElementsByTagName("Units");

            string surfaceUnitsArea = string.Empty;
            string surfaceUnitsLinear = string.Empty;
            string surfaceUnitsVolume = string.Empty;

            foreach (XmlNode unitsNode in unitsNodeList)
            {
                // Unit attributes are read from the first child of each Units element, which in
                // LandXML is the Metric or Imperial element. When the file has several Units
                // elements, later ones overwrite earlier values. A unit attribute that never
                // appears leaves its string at String.Empty.
                foreach (XmlAttribute unitsAttribute in unitsNode.FirstChild.Attributes)
                {
                    if (String.Compare(unitsAttribute.Name, "areaUnit", true) == 0)
                    {
                        surfaceUnitsArea = unitsAttribute.Value;
                    }
                    else if (String.Compare(unitsAttribute.Name, "linearUnit", true) == 0)
                    {
                        surfaceUnitsLinear = unitsAttribute.Value;
                    }
                    else if (String.Compare(unitsAttribute.Name, "volumeUnit", true) == 0)
                    {
                        surfaceUnitsVolume = unitsAttribute.Value;
                    }
                }
            }

            #endregion Units

            #region Surface

            XmlNodeList nodeSurfaceList = xmlSurfaceDoc.GetElementsByTagName("Surface");
            // Suffix counter for repeated names. It starts at 1 and moves on only when a repeat is
            // found, so suffixes run in order of appearance across the whole file rather than per
            // name: surfaces A, A, B, B become A, A1, B, B2.
            int nReDup = 1;
            // Surface elements are visited in document order. ParseLandXMLSurfacePoints walks them
            // in the same order to rebuild the same suffixes.
            foreach (XmlNode currentSurfaceNode in nodeSurfaceList)
            {
                LandXMLSurface curSurface = new LandXMLSurface();

                #region Surface name and description
                // Attribute names are compared ignoring case, so name and Name both set
                // SurfaceName, and values are copied as given. A Surface without a name attribute
                // keeps whatever SurfaceName a new LandXMLSurface starts with.
                foreach (XmlAttribute curAttribute in currentSurfaceNode.Attributes)
                {
                    if (String.Compare(curAttribute.Name, "name", true) == 0)
                    {
                        curSurface.SurfaceName = curAttribute.Value;
                    }
                    else if (String.Compare(curAttribute.Name, "desc", true) == 0)
                    {
                        curSurface.SurfaceDescription = curAttribute.Value;
                    }
                }
                #endregion Surface name and description

                XmlNodeList currentSurfaceChildNodeList = currentSurfaceNode.ChildNodes;

                foreach (XmlNode curDefinitionNode in currentSurfaceChildNodeList)
                {
                    // Only Definition children are examined, and other children of a Surface are
                    // passed over. If a Surface had several Definition children, point counts
                    // would add up and a later one's attribute values would overwrite an earlier
                    // one's.
                    if (String.Compare(curDefinitionNode.Name, "Definition", true) == 0)
                    {
                        #region Definition Attributes
                        foreach (XmlAttribute curDefinitionAttr in curDefinitionNode.Attributes)
                        {
                            // The area and elevation figures are kept as raw attribute strings,
                            // not parsed to numbers, so they stay in the file's own units and
                            // number format.
                            if (String.Compare(curDefinitionAttr.Name, "area2DSurf", true) == 0)
                            {
                                curSurface.SurfaceArea2D = curDefinitionAttr.Value;
                            }
                            else if (String.Compare(curDefinitionAttr.Name, "area3DSurf", true) == 0)
                            {
                                curSurface.SurfaceArea3D = curDefinitionAttr.Value;
                            }
                            else if (String.Compare(curDefinitionAttr.Name, "elevMax", true) == 0)
                            {
                                curSurface.MaxElevation = curDefinitionAttr.Value;
                            }
                            else if (String.Compare(curDefinitionAttr.Name, "elevMin", true) == 0)
                            {
                                curSurface.MinElevation = curDefinitionAttr.Value;
                            }
                        }
                        #endregion Definition Attributes

                        XmlNodeList curDefinitionChildNodeList = curDefinitionNode.ChildNodes;

                        foreach (XmlNode curDefinitionChildNode in curDefinitionChildNodeList)
                        {
                            if (String.Compare(curDefinitionChildNode.Name, "Pnts", true) == 0)
                            {
                                // ChildNodes.Count counts every child node of a Pnts element,
                                // comments included, not only Pnt elements. Counts from several
                                // Pnts blocks add up, and the total decides below whether the
                                // surface is kept.
                                curSurface.SurfacePointCount += curDefinitionChildNode.ChildNodes.Count;
                            }
                        }
                    }
                }

                // Every surface receives the same unit strings from the document's Units section.
                // LinearUnit later picks the conversion in ConvertPntsToUnitsPnts.
                curSurface.LinearUnit = surfaceUnitsLinear;
                curSurface.AreaUnit = surfaceUnitsArea;
                curSurface.VolumeUnit = surfaceUnitsVolume;

                // The check runs before the point-count test and compares only against surfaces
                // already kept. A surface without points can therefore use up a suffix number
                // without being added. With EG holding points, then EG without points, then EG
                // with points, the third is named EG2. ParseLandXMLSurfacePoints moves its own
                // counter the same way, so both passes agree.
                if (CheckForDuplicateSurfaces(curSurface))
                {
                    curSurface.SurfaceName = curSurface.SurfaceName + nReDup.ToString();
                    nReDup++;
                }

                // XMLSurfaceName holds the name after any suffix, and ParseLandXMLSurfacePoints
                // searches for that value. It is assigned after the rename, so here it equals
                // SurfaceName.
                curSurface.XMLSurfaceName = curSurface.SurfaceName;
                // A surface whose Definition has no Pnts children, for example one with only
                // Faces, is not added to Surfaces. It can never be loaded by
                // ParseLandXMLSurfacePoints.
                if (curSurface.SurfacePointCount > 0)
                {
                    m_Surfaces.Add(curSurface);
                }

            }
            #endregion Surface
        }

        /// <summary>
        /// Loads the coordinates of one surface found earlier by ParseLandXMLSurfaces. The surface
        /// must come from that list, because its XMLSurfaceName guides the search and its
        /// LinearUnit the conversion. The progress window is passed by reference. When it is null,
        /// it is created here with _nTotalPointCount as its maximum and handed back, so a caller
        /// can reuse one window across several surfaces. _nTotalPointCount is read only in that
        /// creation branch.
        /// </summary>
        public void ParseLandXMLSurfacePoints(ref LandXMLSurface _CurrentSurface, ref ProgressBarForm ProgressFrm, int _nTotalPointCount)
        {
            // A single space is the only separator for coordinate text in this method.
            char[] MyChar = { ' ' };
            bool isPntRefExists = false, bisValid = true;
            int nPtsCount = 0;
            Eps_Point curPoint = null;
            XmlNodeList definitionPntChildNodeList = null;
            XmlNode curPntNode = null;

            // load xml document
            XmlDocument xmlSurfaceDoc = new XmlDocument();
            // The whole file is loaded again on each call, so a large file is parsed once per
            // surface loaded.
            xmlSurfaceDoc.Load(m_strFileName);

            #region CgPoints.CgPoint

            // The first surface or alignment to be loaded builds the CgPoint dictionary. Later
            // calls reuse it whatever unit they carry, because stored CgPoint coordinates are in
            // file units and are converted where they are used.
            if (m_CgPntList == null)
            {
                m_CgPntList = ParseCgPnts(xmlSurfaceDoc, _CurrentSurface.LinearUnit);
            }
            #endregion

            #region Surface.Definition.Pnt

            if (ProgressFrm == null)
            {
                ProgressFrm = new ProgressBarForm();
                ProgressFrm.ShowForm();
                ProgressFrm.Refresh();
                ProgressFrm.MinValue = 0;
                ProgressFrm.MaxValue = _nTotalPointCount;
            }

            // The message is set on every call, including when a window was passed in, so it names
            // the surface now being read.
            ProgressFrm.Message = EPShared.LocalRM.GetString("ProgressBarProcessingPointsForSurfaceMessage") + _CurrentSurface.SurfaceName;
            // get last surface node list
            XmlNodeList nodeSurfaceList = xmlSurfaceDoc.GetElementsByTagName("Surface");
            // Like the counter used for naming, this one starts at one and moves forward by one
            // for each surface node whose name repeats a name given to an earlier node.
            int nReDup = 1;
            // Names given so far to point-holding Surface nodes, in file order. At each node the
            // list holds the same names m_Surfaces held at that node during ParseLandXMLSurfaces,
            // so a name found here is one the first pass treated as a duplicate.
            List<string> lstAssignedNames = new List<string>();
            foreach (XmlNode CurSurfaceNode in nodeSurfaceList)
            {
                bool isFoundSurfaceMatch = false;
                List<Eps_Point> DefinitionPntLst = new List<Eps_Point>();
                // ParseLandXMLSurfaces keeps, and so names, only the surfaces that hold points.
                int nNodePointCount = 0;
                // Pnts children are counted before the name step so that point-less nodes can be
                // kept out of the name list, as in the first pass. The count is not used when
                // reading points.
                foreach (XmlNode curDefinitionNode in CurSurfaceNode.ChildNodes)
                {
                    if (String.Compare(curDefinitionNode.Name, "Definition", true) == 0)
                    {
                        foreach (XmlNode curDefinitionChildNode in curDefinitionNode.ChildNodes)
                        {
                            if (String.Compare(curDefinitionChildNode.Name, "Pnts", true) == 0)
                            {
                                nNodePointCount += curDefinitionChildNode.ChildNodes.Count;
                            }
                        }
                    }
                }
                foreach (XmlAttribute CurAttribute in CurSurfaceNode.Attributes)
                {
                    if (String.Compare(CurAttribute.Name, "name", true) == 0)
                    {
                        // The name this node received in ParseLandXMLSurfaces is rebuilt here.
                        string strAssignedName = CurAttribute.Value;
                        // Contains compares with case respected, like CheckForDuplicateSurfaces,
                        // so EG and eg count as different names here as well.
                        bool isRepeatedName = lstAssignedNames.Contains(strAssignedName);
                        if (isRepeatedName)
                        {
                            // Worked case: three point-holding nodes named EG and the target EG2.
                            // Node one is not a repeat, fails the exact match and records EG. Node
                            // two is a repeat, gets EG1, fails both tests and moves the counter to
                            // 2. Node three is a repeat, gets EG2 and matches.
                            strAssignedName = CurAttribute.Value + nReDup.ToString();
                        }
                        // Example with EG holding points, EG without points, then EG with points:
                        // the list ends as EG and EG2. That matches m_Surfaces, and the point-less
                        // middle node still moves the counter through the branch below.
                        if (nNodePointCount > 0)
                        {
                            lstAssignedNames.Add(strAssignedName);
                        }
                        // An exact name match, with case respected as in ParseLandXMLSurfaces, takes
                        // priority. The branch below is reached only for repeated names.
                        if (nNodePointCount > 0 && String.Compare(CurAttribute.Value, _CurrentSurface.XMLSurfaceName, false) == 0)
                        {
                            isFoundSurfaceMatch = true;
                            // Leaving the attribute loop sends control to the point-reading block
                            // below. The break at the end of that block stops the search at the
                            // first matching node.
                            break;
                        }
                        #region for getting sequence no
                        else if (isRepeatedName)
                        {
                            // A repeated node matches when the name it received equals the target.
                            // Otherwise the counter moves on to the next repeated node.
                            if (nNodePointCount > 0 && String.Compare(strAssignedName, _CurrentSurface.XMLSurfaceName, false) == 0)
                            {
                                isFoundSurfaceMatch = true;
                                break;
                            }
                            else
                            {
                                nReDup++;
                            }
                        }
                        #endregion
                    }
                }

                if (isFoundSurfaceMatch)
                {
                    #region Surface.Definition
                    XmlNodeList currentSurfaceChildNodeList = CurSurfaceNode.ChildNodes;
                    foreach (XmlNode curDefinitionNode in currentSurfaceChildNodeList)
                    {
                        if (String.Compare(curDefinitionNode.Name, "Definition", true) == 0)
                        {
                            XmlNodeList curDefinitionChildNodeList = curDefinitionNode.ChildNodes;
                            foreach (XmlNode curDefinitionChildNode in curDefinitionChildNodeList)
                            {
                                if (String.Compare(curDefinitionChildNode.Name, "Pnts", true) == 0)
                                {
                                    #region Surface.Definition.Pnt
                                    // Each Pnts block replaces the node list. Points from all
                                    // blocks of the node are gathered in DefinitionPntLst in
                                    // document order.
                                    definitionPntChildNodeList = curDefinitionChildNode.ChildNodes;

                                    nPtsCount = definitionPntChildNodeList.Count;
                                    // Counts points since the last progress update, so the bar
                                    // moves in steps of 100 rather than once per point.
                                    int nAdvanceFreq = 0;
                                    for (int i = 0; i < nPtsCount; i++)
                                    {
                                        nAdvanceFreq++;
                                        curPntNode = definitionPntChildNodeList[i];
                                        isPntRefExists = false;
                                        // A new point for each Pnt. If a pntRef lookup below finds
                                        // nothing, this point, with whatever coordinates a new
                                        // Eps_Point holds, is what gets stored.
                                        curPoint = new Eps_Point();

                                        #region  surface pnt attribute existence

                                        if (curPntNode.Attributes.Count > 0)
                                        {
                                            foreach (XmlAttribute fAttr in curPntNode.Attributes)
                                            {
                                                // A non-empty pntRef takes the place of the inline
                                                // coordinates. A reference made only of digits is
                                                // read as a dictionary key, so pntRef 12 gives key
                                                // 12. Any other text, such as P12, is compared with
                                                // each stored point's NameUnit, ignoring case.
                                                if (String.Compare(fAttr.Name, "pntRef", true) == 0 && fAttr.Value != string.Empty)
                                                {
                                                    bisValid = true;
                                                    for (int j = 0; j < fAttr.Value.Length; j++)
                                                    {
                                                        if (!char.IsDigit(fAttr.Value[j]))
                                                        {
                                                            bisValid = false;
                                                            break;
                                                        }
                                                    }
                                                    // The referenced point is taken as stored, still in
                                                    // file units. The whole list is converted to feet
                                                    // once, after all points are read, by
                                                    // ConvertPntsToUnitsPnts.
                                                    if (bisValid)
                                                    {
                                                        // Convert the index of Cgpoint previously stored inside the ep_PointRev variable to Revit units
                                                        curPoint = m_CgPntList[Convert.ToInt32(fAttr.Value)].CgPnt;
                                                    }
                                                    else
                                                    {
                                                        // The name search runs in the dictionary's
                                                        // enumeration order and stops at the first match.
                                                        // With no match, the Pnt keeps the new point made
                                                        // above.
                                                        foreach (CgPoint cgPnt in m_CgPntList.Values)
                                                        {
                                                            if (String.Compare(fAttr.Value, cgPnt.NameUnit, true) == 0)
                                                            {
                                                                curPoint = cgPnt.CgPnt;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    // The reference is marked as present even when no
                                                    // CgPoint matched, so the inline text of this Pnt is
                                                    // not read.
                                                    isPntRefExists = true;
                                                }
                                            }
                                        }

                                        #endregion  surface pnt attribute existence

                                        // if curPntNode.innertext exists
                                        if (!isPntRefExists)
                                        {
                                            int j = 1;
                                            // LandXML writes coordinates as northing, easting,
                                            // elevation, so the first token goes to y, the second
                                            // to x and the third to z, and any further tokens are
                                            // ignored. Split on a single space keeps empty
                                            // strings, so two spaces in a row give an empty token
                                            // that still takes a position. Values stay in file
                                            // units here.
                                            string[] allPoints = curPntNode.InnerText.Split(MyChar);
                                            foreach (string strValue in allPoints)
                                            {
                                                switch (j)
                                                {
                                                    case 1:
                                                        curPoint.y = ValueConversion.Parse(strValue);
                                                        break;
                                                    case 2:
                                                        curPoint.x = ValueConversion.Parse(strValue);
                                                        break;
                                                    case 3:
                                                        curPoint.z = ValueConversion.Parse(strValue);
                                                        break;
                                                    default:
                                                        break;
                                                }
                                                j++;
                                            }
                                        }
                                        // The point is added however it was filled, so
                                        // DefinitionPntLst gets one entry per child node of each
                                        // Pnts element.
                                        DefinitionPntLst.Add(curPoint);

                                        // With 250 points, the bar advances by 100 at the 100th
                                        // and 200th points and by the remaining 50 after the loop,
                                        // so its total matches the node's point count.
                                        if (nAdvanceFreq == 100)
                                        {
                                            ProgressFrm.UpdateProgressBar(100);
                                            nAdvanceFreq = 0;
                                        }
                                    }
                                    if (nAdvanceFreq > 0)
                                    {
                                        ProgressFrm.UpdateProgressBar(nAdvanceFreq);
                                    }
                                    #endregion Surface.Definition.Pnt
                                }
                            }
                        }
                    }
                    #endregion Surface.Definition

                    // ConvertPntsToUnitsPnts clears the target list and fills it with new points
                    // in feet. The raw list built above is not handed to the surface.
                    List<Eps_Point> convertedPntLst = new List<Eps_Point>();
                    ConvertPntsToUnitsPnts(DefinitionPntLst, ref convertedPntLst, _CurrentSurface.LinearUnit);
                    // SurfacePoints is replaced, not appended to, so loading the same surface
                    // twice leaves one set of points.
                    _CurrentSurface.SurfacePoints = convertedPntLst;
                    // Only the first matching Surface node is read, and later nodes are not
                    // visited.
                    break;
                }
            }
            #endregion Surface.Definition.Pnt
        }

        /// <summary>
        /// Builds m_Alignments in one pass over the Alignment elements, reading names and header
        /// values but no geometry. Alignments whose CoordGeom holds a Spiral are left out. A
        /// warning is shown for the first one, and HasSpiral is raised. The rest get the document's
        /// unit strings, plus a suffixed name when their name repeats.
        /// ParseLandXMLAlignmentSegments later rebuilds that name to find the node again.
        /// </summary>
        public void ParseLandXMLAlignments()
        {
            char[] MyChar = { ' ' };

            // load xml doc
            XmlDocument xmlSurfaceDoc = new XmlDocument();
            // The file is loaded afresh, independent of any document loaded by the surface
            // methods.
            xmlSurfaceDoc.Load(m_strFileName);

            #region Units

            XmlNodeList unitsNodeList = xmlSurfaceDoc.GetElementsByTagName("Units");

            string alignmentUnitsArea = string.Empty;
            string alignmentUnitsLinear = string.Empty;
            string alignmentUnitsVolume = string.Empty;
            string alignmentUnitsAngular = string.Empty;
            string alignmentUnitsDirection = string.Empty;

            foreach (XmlNode unitsNode in unitsNodeList)
            {
                // Same Units reading as in ParseLandXMLSurfaces, with angular and direction units
                // added. Later Units elements overwrite earlier values.
                foreach (XmlAttribute unitsAttribute in unitsNode.FirstChild.Attributes)
                {
                    if (String.Compare(unitsAttribute.Name, "areaUnit", true) == 0)
                    {
                        alignmentUnitsArea = unitsAttribute.Value;
                    }
                    else if (String.Compare(unitsAttribute.Name, "linearUnit", true) == 0)
                    {
                        alignmentUnitsLinear = unitsAttribute.Value;
                    }
                    else if (String.Compare(unitsAttribute.Name, "volumeUnit", true) == 0)
                    {
                        alignmentUnitsVolume = unitsAttribute.Value;
                    }
                    else if (String.Compare(unitsAttribute.Name, "angularUnit", true) == 0)
                    {
                        alignmentUnitsAngular = unitsAttribute.Value;
                    }
                    else if (String.Compare(unitsAttribute.Name, "directionUnit", true) == 0)
                    {
                        alignmentUnitsDirection = unitsAttribute.Value;
                    }
                }
            }

            #endregion Units

            #region Alignments

            // Alignment elements are taken from anywhere in the document in document order. The
            // segment loader walks them in the same order to rebuild the same suffixes.
            XmlNodeList nodeAlignmentList = xmlSurfaceDoc.GetElementsByTagName("Alignment");
            // Suffix counter with the same rule as for surfaces. It rises only when a repeat is
            // found among alignments already kept, so A, A, B, B become A, A1, B, B2.
            int nReDup = 1;
            // Declared outside the loop, so the else branch below resets it after each spiral
            // alignment before the next node is tested.
            bool isSpiralExist = false;
            foreach (XmlNode currentAlignmentNode in nodeAlignmentList)
            {
                LandXMLAlignment curAlignment = new LandXMLAlignment();
                #region Alignment name, length, and staStart
                // Length and staStart are stored as raw strings, with no numeric check.
                foreach (XmlAttribute curAttribute in currentAlignmentNode.Attributes)
                {
                    if (String.Compare(curAttribute.Name, "name", true) == 0)
                    {
                        curAlignment.Name = curAttribute.Value;
                    }
                    else if (String.Compare(curAttribute.Name, "length", true) == 0)
                    {
                        curAlignment.Length = curAttribute.Value;
                    }
                    else if (String.Compare(curAttribute.Name, "staStart", true) == 0)
                    {
                        curAlignment.StartStation = curAttribute.Value;
                    }
                }
                #endregion Alignment name, length, and staStart

                #region CoordGeom
                XmlNodeList curAlignmentChildNodeList = currentAlignmentNode.ChildNodes;

                foreach (XmlNode curAlignmentChildNode in curAlignmentChildNodeList)
                {

                    // A node counts as spiral when any child of one of its CoordGeom elements is
                    // named Spiral, ignoring case. The first one found ends both loops.
                    if (String.Compare(curAlignmentChildNode.Name, "CoordGeom", true) == 0)
                    {
                        #region Alignment.CoordGeom.Spiral
                        XmlNodeList curCoordGeomChildNodeList = curAlignmentChildNode.ChildNodes;
                        foreach (XmlNode curCoordGeomChildNode in curCoordGeomChildNodeList)
                        {
                            if (String.Compare(curCoordGeomChildNode.Name, "Spiral", true) == 0)
                            {
                                isSpiralExist = true;
                                break;
                            }
                        }
                        #endregion

                        if (isSpiralExist)
                        {
                            break;
                        }
                    }
                }
                #endregion CoordGeom
                // Spiral alignments get no units and no name check and are not added, so they
                // never move nReDup either.
                if (!isSpiralExist)
                {
                    curAlignment.LinearUnit = alignmentUnitsLinear;
                    curAlignment.AreaUnit = alignmentUnitsArea;
                    curAlignment.VolumeUnit = alignmentUnitsVolume;
                    curAlignment.AngularUnit = alignmentUnitsAngular;

                    // CheckForDuplicateAlignments compares against alignments already kept, under
                    // their names after any suffix.
                    if (CheckForDuplicateAlignments(curAlignment))
                    {
                        curAlignment.Name = curAlignment.Name + nReDup.ToString();
                        nReDup++;
                    }
                    m_Alignments.Add(curAlignment);
                }
                else
                {
                    // m_nSpiralMessageCount is a field shared with ParseLandXMLAlignmentSegments.
                    // The warning box therefore appears at most once per parser object, however
                    // many spiral alignments there are.
                    if (m_nSpiralMessageCount == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("SpiralsNotSupportedMessages"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Stop);
                        m_nSpiralMessageCount++;
                    }
                    isSpiralExist = false;
                }
            }
            // HasSpiral becomes true only after a warning has been shown, so it stays false for a
            // file without spiral alignments.
            if (m_nSpiralMessageCount > 0)
            {
                m_bHasSpiral = true;
            }
            #endregion Alignments
        }

        /// <summary>
        /// Fills the start point, Lines and Curves of one alignment taken from the Allignments
        /// list. Its Name guides the search, and its LinearUnit the conversion to feet. Its
        /// AngularUnit is read for curve angles and is set to radians when empty and a curve has a
        /// delta. The progress window is shared by reference as in ParseLandXMLSurfacePoints, but
        /// its maximum here is the alignment count, and each call adds one step at the end.
        /// </summary>
        public void ParseLandXMLAlignmentSegments(ref LandXMLAlignment _CurrentAlignment, ref ProgressBarForm ProgressFrm, int _nAlignmentCount)
        {
            char[] MyChar = { ' ' };

            // load xml document
            XmlDocument xmlSurfaceDoc = new XmlDocument();
            xmlSurfaceDoc.Load(m_strFileName);

            #region CgPoints.CgPoint

            // Shared cache: if surfaces were loaded first, the dictionary built then is reused
            // here.
            if (m_CgPntList == null)
            {
                m_CgPntList = ParseCgPnts(xmlSurfaceDoc, _CurrentAlignment.LinearUnit);
            }

            #endregion

            #region Alignment.Start
            // A window is created only when none is passed in, and its maximum counts alignments
            // rather than points.
            if (ProgressFrm == null)
            {
                ProgressFrm = new ProgressBarForm();
                ProgressFrm.ShowForm();
                ProgressFrm.Refresh();
                ProgressFrm.MinValue = 0;
                ProgressFrm.MaxValue = _nAlignmentCount;
            }

            ProgressFrm.Message =
             EPShared.LocalRM.GetString("ProgressBarProcessingPointsForAlignmentMessage") + _CurrentAlignment.Name;
            XmlNodeList nodeAlignmentList = xmlSurfaceDoc.GetElementsByTagName("Alignment");
            // bisValid is shared by every pntRef check below and reset to true before each one.
            bool isSpiralExist = false, bisValid = true;
            // Like the counter used for naming, this one starts at one and moves forward by one
            // for each alignment node whose name repeats a name given to an earlier node.
            int nReDup = 1;
            // Names given so far to non-spiral Alignment nodes. At each node it holds what
            // m_Alignments held at that node during ParseLandXMLAlignments.
            List<string> lstAssignedNames = new List<string>();

            foreach (XmlNode CurAlignmentNode in nodeAlignmentList)
            {
                // ParseLandXMLAlignments leaves out, and so does not name, an alignment with a
                // spiral.
                bool isSpiralAlignment = false;
                // This scan does not stop at the first Spiral, unlike the first pass, but the
                // outcome is the same: a Spiral child of any CoordGeom marks the node.
                foreach (XmlNode curAlignmentChildNode in CurAlignmentNode.ChildNodes)
                {
                    if (String.Compare(curAlignmentChildNode.Name, "CoordGeom", true) == 0)
                    {
                        foreach (XmlNode curCoordGeomChildNode in curAlignmentChildNode.ChildNodes)
                        {
                            if (String.Compare(curCoordGeomChildNode.Name, "Spiral", true) == 0)
                            {
                                isSpiralAlignment = true;
                            }
                        }
                    }
                }
                if (isSpiralAlignment)
                {
                    // continue skips both the name record and the counter, so lstAssignedNames and
                    // nReDup hold what the first pass held at the next node.
                    continue;
                }
                bool isFoundAlignMatch = false;
                foreach (XmlAttribute CurAttribute in CurAlignmentNode.Attributes)
                {
                    if (String.Compare(CurAttribute.Name, "name", true) == 0)
                    {
                        // The name this node received in ParseLandXMLAlignments is rebuilt here.
                        string strAssignedName = CurAttribute.Value;
                        bool isRepeatedName = lstAssignedNames.Contains(strAssignedName);
                        if (isRepeatedName)
                        {
                            strAssignedName = CurAttribute.Value + nReDup.ToString();
                        }
                        // Each non-spiral node is recorded, with no point filter, because the
                        // first pass kept every non-spiral alignment.
                        lstAssignedNames.Add(strAssignedName);
                        // An exact match on the raw name is tried first, case respected. Example:
                        // alignments CL, CL with target CL1. The first node records CL and does
                        // not match. The second is a repeat, gets CL1 and matches in the branch
                        // below.
                        if (String.Compare(CurAttribute.Value, _CurrentAlignment.Name, false) == 0)
                        {
                            isFoundAlignMatch = true;
                            break;
                        }
                        else if (isRepeatedName)
                        {
                            if (String.Compare(strAssignedName, _CurrentAlignment.Name, false) == 0)
                            {
                                isFoundAlignMatch = true;
                                break;
                            }
                            else
                            {
                                // A repeated node that is not the target moves the counter, as its
                                // rename did in the first pass.
                                nReDup++;
                            }
                        }
                    }
                }
                if (isFoundAlignMatch)
                {
                    #region Alignment.Start
                    // Children are handled in document order. Start sets the alignment's start
                    // point, CoordGeom supplies lines and curves, and other children are passed
                    // over.
                    XmlNodeList currentAlignmentChildNodeList = CurAlignmentNode.ChildNodes;
                    foreach (XmlNode curAlignmentChildNode in currentAlignmentChildNodeList)
                    {
                        if (String.Compare(curAlignmentChildNode.Name, "Start", true) == 0)
                        {
                            #region  alignment start pnt attribute existence
                            bool isPntRefExists = false;
                            Eps_Point curStartPoint = new Eps_Point();
                            // A non-empty pntRef replaces the inline coordinates. A value made
                            // only of digits, such as 7, selects key 7 in the CgPoint dictionary.
                            // Other text is matched against NameUnit, ignoring case.
                            if (curAlignmentChildNode.Attributes.Count > 0)
                            {
                                foreach (XmlAttribute curStartAttribute in curAlignmentChildNode.Attributes)
                                {
                                    if (String.Compare(curStartAttribute.Name, "pntRef", true) == 0 && curStartAttribute.Value != string.Empty)
                                    {
                                        bisValid = true;
                                        for (int i = 0; i < curStartAttribute.Value.Length; i++)
                                        {
                                            if (!char.IsDigit(curStartAttribute.Value[i]))
                                            {
                                                bisValid = false;
                                                break;
                                            }
                                        }
                                        if (bisValid)
                                        {
                                            // CgPoints are stored in file units, so the referenced
                                            // point is converted to feet here with the alignment's
                                            // linear unit.
                                            curStartPoint = ConvertPntToUnitsPnt(m_CgPntList[Convert.ToInt32(curStartAttribute.Value)].CgPnt, _CurrentAlignment.LinearUnit);
                                        }
                                        else
                                        {
                                            foreach (CgPoint cgPnt in m_CgPntList.Values)
                                            {
                                                if (String.Compare(curStartAttribute.Value, cgPnt.NameUnit, true) == 0)
                                                {
                                                    curStartPoint = ConvertPntToUnitsPnt(cgPnt.CgPnt, _CurrentAlignment.LinearUnit);
                                                    break;
                                                }
                                            }
                                        }
                                        // Set even when no name matched. The inline text is then
                                        // ignored, and the start point keeps the values of the new
                                        // Eps_Point.
                                        isPntRefExists = true;
                                    }
                                }
                            }
                            #endregion  alignment start pnt attribute existence

                            // Inline text is read as northing, easting, elevation, and each value
                            // is converted on its own by ConvertToRevitUnits. With linear unit
                            // kilometer, the text 1 2 0 gives y 3280.8399, x 6561.6798 and z 0.
                            if (!isPntRefExists)
                            {
                                int j = 1;
                                string[] allStartPoints = curAlignmentChildNode.InnerText.Split(MyChar);
                                foreach (string strDoubleValue in allStartPoints)
                                {
                                    switch (j)
                                    {
                                        case 1:
                                            curStartPoint.y = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(strDoubleValue));
                                            break;
                                        case 2:
                                            curStartPoint.x = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(strDoubleValue));
                                            break;
                                        case 3:
                                            curStartPoint.z = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(strDoubleValue));
                                            break;
                                        default:
                                            break;
                                    }
                                    j++;
                                }
                            }
                            // Assigned even when neither path filled it. A second Start child
                            // would replace the first.
                            _CurrentAlignment.StartPoint = curStartPoint;
                        }
                        #endregion Alignment.Start

                        #region Alignment.CoordGeom.Line
                        else if (String.Compare(curAlignmentChildNode.Name, "CoordGeom", true) == 0)
                        {
                            // Lines and Curves are appended to separate lists in file order, so
                            // neither list records where lines fall between curves along the
                            // alignment. Neither list is cleared first, so loading the same
                            // alignment twice adds its segments a second time.
                            XmlNodeList curCoordGeomChildNodeList =
                             curAlignmentChildNode.ChildNodes;
                            foreach (XmlNode curCoordGeomChildNode in curCoordGeomChildNodeList)
                            {
                                #region CoordGeom.Spiral
                                if (String.Compare(curCoordGeomChildNode.Name, "Spiral", true) == 0)
                                {
                                    isSpiralExist = true;
                                    break;
                                }
                                #endregion CoordGeom.Spiral

                                #region  Alignment.CoordGeom.Line
                                // Each Line gets a new Eps_Line whose ends come from its start and
                                // end children. Names are compared ignoring case, so LandXML's
                                // Start and End elements match.
                                if (String.Compare(curCoordGeomChildNode.Name, "Line", true) == 0)
                                {
                                    Eps_Line curLine = new Eps_Line();
                                    XmlNodeList LineChildNodeList =
                                     curCoordGeomChildNode.ChildNodes;
                                    foreach (XmlNode curLineChildNode in LineChildNodeList)
                                    {
                                        #region Alignment.CoordGeom.Line.Start
                                        if (String.Compare(curLineChildNode.Name, "start", true) == 0)
                                        {
                                            #region  alignment.Start pnt attribute existence
                                            bool isPntRefExists = false;
                                            Eps_Point curLineStartPoint = new Eps_Point();
                                            // Same reference rules as for the alignment Start:
                                            // digit-only values index the dictionary, other text
                                            // matches NameUnit, and the point found is converted
                                            // with the alignment's linear unit.
                                            if (curLineChildNode.Attributes.Count > 0)
                                            {
                                                foreach (XmlAttribute curLineStartAttribute in curLineChildNode.Attributes)
                                                {
                                                    if (String.Compare(curLineStartAttribute.Name, "pntRef", true) == 0 && curLineStartAttribute.Value != string.Empty)
                                                    {
                                                        bisValid = true;
                                                        for (int i = 0; i < curLineStartAttribute.Value.Length; i++)
                                                        {
                                                            if (!char.IsDigit(curLineStartAttribute.Value[i]))
                                                            {
                                                                bisValid = false;
                                                                break;
                                                            }
                                                        }
                                                        if (bisValid)
                                                        {
                                                            curLineStartPoint = ConvertPntToUnitsPnt(m_CgPntList[Convert.ToInt32(curLineStartAttribute.Value)].CgPnt, _CurrentAlignment.LinearUnit);
                                                        }
                                                        else
                                                        {
                                                            foreach (CgPoint cgPnt in m_CgPntList.Values)
                                                            {
                                                                if (String.Compare(curLineStartAttribute.Value, cgPnt.NameUnit, true) == 0)
                                                                {
                                                                    curLineStartPoint = ConvertPntToUnitsPnt(cgPnt.CgPnt, _CurrentAlignment.LinearUnit);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        isPntRefExists = true;
                                                    }
                                                }
                                            }
                                            #endregion  alignment.Start pnt attribute existence

                                            // Without a pntRef, the line start is read from text
                                            // as northing, easting, elevation, and each value is
                                            // converted to feet.
                                            if (!isPntRefExists)
                                            {
                                                int j = 1;
                                                string[] allLineStartPoints = curLineChildNode.InnerText.Split(MyChar);
                                                foreach (string StrDouble in allLineStartPoints)
                                                {
                                                    switch (j)
                                                    {
                                                        case 1:
                                                            curLineStartPoint.y = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 2:
                                                            curLineStartPoint.x = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 3:
                                                            curLineStartPoint.z = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                    j++;
                                                }
                                            }
                                            curLine.StartPnt = curLineStartPoint;
                                        }
                                        #endregion Alignment.CoordGeom.Line.Start

                                        #region Alignment.CoordGeom.Line.End
                                        else if (String.Compare(curLineChildNode.Name, "end", true) == 0)
                                        {
                                            #region  alignment end pnt attribute existence
                                            bool isPntRefExists = false;
                                            Eps_Point curLineEndPoint = new Eps_Point();
                                            // The end child follows the same pntRef-or-text rules
                                            // as the start child above.
                                            if (curLineChildNode.Attributes.Count > 0)
                                            {
                                                foreach (XmlAttribute curLineEndAttribute in curLineChildNode.Attributes)
                                                {
                                                    if (String.Compare(curLineEndAttribute.Name, "pntRef", true) == 0 && curLineEndAttribute.Value != string.Empty)
                                                    {
                                                        bisValid = true;
                                                        for (int i = 0; i < curLineEndAttribute.Value.Length; i++)
                                                        {
                                                            if (!char.IsDigit(curLineEndAttribute.Value[i]))
                                                            {
                                                                bisValid = false;
                                                                break;
                                                            }
                                                        }
                                                        if (bisValid)
                                                        {
                                                            curLineEndPoint = ConvertPntToUnitsPnt(m_CgPntList[Convert.ToInt32(curLineEndAttribute.Value)].CgPnt, _CurrentAlignment.LinearUnit);
                                                        }
                                                        else
                                                        {
                                                            foreach (CgPoint cgPnt in m_CgPntList.Values)
                                                            {
                                                                if (String.Compare(curLineEndAttribute.Value, cgPnt.NameUnit, true) == 0)
                                                                {
                                                                    curLineEndPoint = ConvertPntToUnitsPnt(cgPnt.CgPnt, _CurrentAlignment.LinearUnit);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        isPntRefExists = true;
                                                    }
                                                }
                                            }
                                            #endregion  alignment end pnt attribute existence

                                            if (!isPntRefExists)
                                            {
                                                int j = 1;
                                                string[] allLineEndPoints = curLineChildNode.InnerText.Split(MyChar);
                                                foreach (string StrDouble in allLineEndPoints)
                                                {
                                                    switch (j)
                                                    {
                                                        case 1:
                                                            curLineEndPoint.y = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 2:
                                                            curLineEndPoint.x = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 3:
                                                            curLineEndPoint.z = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                    j++;
                                                }
                                            }
                                            curLine.EndPnt = curLineEndPoint;
                                        }
                                        #endregion Alignment.CoordGeom.Line.End
                                    }
                                    // The line is added after its children are read, even if a
                                    // start or end child is absent. In that case the corresponding
                                    // end is not set here.
                                    _CurrentAlignment.Lines.Add(curLine);
                                }
                                #endregion Alignment.CoordGeom.Line


                                #region Alignment.CoordGeom.Curve
                                else if (String.Compare(curCoordGeomChildNode.Name, "Curve", true) == 0)
                                {
                                    // A Curve takes rotation, central angle and radius from its
                                    // attributes, and its start, end and center points from its
                                    // children, before it is added.
                                    Eps_Arc curArc = new Eps_Arc();

                                    foreach (XmlAttribute curCurveAttribute in curCoordGeomChildNode.Attributes)
                                    {
                                        if (String.Compare(curCurveAttribute.Name, "rot", true) == 0)
                                        {
                                            if (String.Compare(curCurveAttribute.Value, "cw", true) == 0)
                                            {
                                                // Only cw, ignoring case, gives -1; ccw and any
                                                // other value give 1. A Curve without rot keeps the
                                                // Direction a new Eps_Arc has.
                                                curArc.Direction = -1;
                                            }
                                            else
                                            {
                                                curArc.Direction = 1;
                                            }
                                        }
                                        else if (String.Compare(curCurveAttribute.Name, "delta", true) == 0)
                                        {
                                            if (curCurveAttribute.Value != string.Empty)
                                            {
                                                // When the file gave no angular unit, the first
                                                // curve with a delta sets the alignment's
                                                // AngularUnit to radians. Later curves and the
                                                // caller see that value.
                                                if (_CurrentAlignment.AngularUnit == string.Empty)
                                                {
                                                    _CurrentAlignment.AngularUnit = "radians";
                                                }
                                                // Example: delta 90 with angular unit decimal
                                                // degrees becomes about 1.5708. An angular unit that
                                                // matches none of the four accepted names gives 0.
                                                curArc.Delta = ConvertToRevitAngularUnits(_CurrentAlignment.AngularUnit, ValueConversion.ToDouble(curCurveAttribute.Value));
                                            }
                                        }
                                        else if (String.Compare(curCurveAttribute.Name, "radius", true) == 0 && curCurveAttribute.Value != string.Empty)
                                        {
                                            // Radius is a length, so it goes through the same
                                            // linear conversion as coordinates: radius 2 in
                                            // kilometer gives 6561.6798 feet.
                                            curArc.Radius = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.ToDouble(curCurveAttribute.Value));
                                        }
                                    }


                                    XmlNodeList curveChildNodeList = curCoordGeomChildNode.ChildNodes;
                                    foreach (XmlNode curCurveChildNode in curveChildNodeList)
                                    {
                                        #region Alignment.CoordGeom.Curve.Start

                                        if (String.Compare(curCurveChildNode.Name, "start", true) == 0)
                                        {
                                            #region  curve start pnt attribute existence
                                            bool isPntRefExists = false;
                                            Eps_Point curArcStartPoint = new Eps_Point();
                                            if (curCurveChildNode.Attributes.Count > 0)
                                            {
                                                foreach (XmlAttribute curArcStartAttribute in curCurveChildNode.Attributes)
                                                {
                                                    if (String.Compare(curArcStartAttribute.Name, "pntRef", true) == 0 && curArcStartAttribute.Value != string.Empty)
                                                    {
                                                        bisValid = true;
                                                        for (int i = 0; i < curArcStartAttribute.Value.Length; i++)
                                                        {
                                                            if (!char.IsDigit(curArcStartAttribute.Value[i]))
                                                            {
                                                                bisValid = false;
                                                                break;
                                                            }
                                                        }
                                                        if (bisValid)
                                                        {
                                                            curArcStartPoint = ConvertPntToUnitsPnt(m_CgPntList[Convert.ToInt32(curArcStartAttribute.Value)].CgPnt, _CurrentAlignment.LinearUnit);
                                                        }
                                                        else
                                                        {
                                                            foreach (CgPoint cgPnt in m_CgPntList.Values)
                                                            {
                                                                if (String.Compare(curArcStartAttribute.Value, cgPnt.NameUnit, true) == 0)
                                                                {
                                                                    curArcStartPoint = ConvertPntToUnitsPnt(cgPnt.CgPnt, _CurrentAlignment.LinearUnit);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        isPntRefExists = true;
                                                    }
                                                }
                                            }
                                            #endregion  curve start pnt attribute existence
                                            if (!isPntRefExists)
                                            {

                                                int j = 1;
                                                string[] allArcStartPoints = curCurveChildNode.InnerText.Split(MyChar);
                                                foreach (string StrDouble in allArcStartPoints)
                                                {
                                                    switch (j)
                                                    {
                                                        case 1:
                                                            curArcStartPoint.y = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 2:
                                                            curArcStartPoint.x = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 3:
                                                            curArcStartPoint.z = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                    j++;
                                                }
                                            }
                                            curArc.StartPnt = curArcStartPoint;
                                        }
                                        #endregion Alignment.CoordGeom.Curve.Start

                                        #region Alignment.CoordGeom.Curve.End
                                        else if (String.Compare(curCurveChildNode.Name, "end", true) == 0)
                                        {
                                            #region  curve end pnt attribute existence
                                            bool isPntRefExists = false;
                                            Eps_Point curArcEndPoint = new Eps_Point();
                                            // The end point follows the same pntRef-or-text rules
                                            // as the curve start above.
                                            if (curCurveChildNode.Attributes.Count > 0)
                                            {
                                                foreach (XmlAttribute curArcEndAttribute in curCurveChildNode.Attributes)
                                                {
                                                    if (String.Compare(curArcEndAttribute.Name, "pntRef", true) == 0 && curArcEndAttribute.Value != string.Empty)
                                                    {
                                                        bisValid = true;
                                                        for (int i = 0; i < curArcEndAttribute.Value.Length; i++)
                                                        {
                                                            if (!char.IsDigit(curArcEndAttribute.Value[i]))
                                                            {
                                                                bisValid = false;
                                                                break;
                                                            }
                                                        }
                                                        if (bisValid)
                                                        {
                                                            curArcEndPoint = ConvertPntToUnitsPnt(m_CgPntList[Convert.ToInt32(curArcEndAttribute.Value)].CgPnt, _CurrentAlignment.LinearUnit);
                                                        }
                                                        else
                                                        {
                                                            foreach (CgPoint cgPnt in m_CgPntList.Values)
                                                            {
                                                                if (String.Compare(curArcEndAttribute.Value, cgPnt.NameUnit, true) == 0)
                                                                {
                                                                    curArcEndPoint = ConvertPntToUnitsPnt(cgPnt.CgPnt, _CurrentAlignment.LinearUnit);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        isPntRefExists = true;
                                                    }
                                                }
                                            }
                                            #endregion  curve end pnt attribute existence

                                            if (!isPntRefExists)
                                            {
                                                int j = 1;
                                                string[] allArcEndPoints = curCurveChildNode.InnerText.Split(MyChar);
                                                foreach (string StrDouble in allArcEndPoints)
                                                {
                                                    switch (j)
                                                    {
                                                        case 1:
                                                            curArcEndPoint.y = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 2:
                                                            curArcEndPoint.x = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 3:
                                                            curArcEndPoint.z = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                    j++;
                                                }
                                            }
                                            curArc.EndPnt = curArcEndPoint;
                                        }
                                        #endregion Alignment.CoordGeom.Curve.End

                                        #region Alignment.CoordGeom.Curve.Center
                                        else if (String.Compare(curCurveChildNode.Name, "center", true) == 0)
                                        {
                                            #region  curve Center pnt attribute existence
                                            bool isPntRefExists = false;
                                            Eps_Point curArcCenterPoint = new Eps_Point();
                                            // The center point follows the same rules and is
                                            // stored in the arc's RadiusPnt.
                                            if (curCurveChildNode.Attributes.Count > 0)
                                            {
                                                foreach (XmlAttribute curArcCenterAttribute in curCurveChildNode.Attributes)
                                                {
                                                    if (String.Compare(curArcCenterAttribute.Name, "pntRef", true) == 0 && curArcCenterAttribute.Value != string.Empty)
                                                    {
                                                        bisValid = true;
                                                        for (int i = 0; i < curArcCenterAttribute.Value.Length; i++)
                                                        {
                                                            if (!char.IsDigit(curArcCenterAttribute.Value[i]))
                                                            {
                                                                bisValid = false;
                                                                break;
                                                            }
                                                        }
                                                        if (bisValid)
                                                        {
                                                            curArcCenterPoint = ConvertPntToUnitsPnt(m_CgPntList[Convert.ToInt32(curArcCenterAttribute.Value)].CgPnt, _CurrentAlignment.LinearUnit);
                                                        }
                                                        else
                                                        {
                                                            foreach (CgPoint cgPnt in m_CgPntList.Values)
                                                            {
                                                                if (String.Compare(curArcCenterAttribute.Value, cgPnt.NameUnit, true) == 0)
                                                                {
                                                                    curArcCenterPoint = ConvertPntToUnitsPnt(cgPnt.CgPnt, _CurrentAlignment.LinearUnit);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        isPntRefExists = true;
                                                    }
                                                }
                                            }
                                            #endregion  curve Center pnt attribute existence

                                            if (!isPntRefExists)
                                            {
                                                int j = 1;
                                                string[] allArcCenterPoints = curCurveChildNode.InnerText.Split(MyChar);
                                                foreach (string StrDouble in allArcCenterPoints)
                                                {
                                                    switch (j)
                                                    {
                                                        case 1:
                                                            curArcCenterPoint.y = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 2:
                                                            curArcCenterPoint.x = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        case 3:
                                                            curArcCenterPoint.z = ConvertToRevitUnits(_CurrentAlignment.LinearUnit, ValueConversion.Parse(StrDouble));
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                    j++;
                                                }
                                            }
                                            curArc.RadiusPnt = curArcCenterPoint;
                                        }
                                        #endregion Alignment.CoordGeom.Curve.Center
                                    }
                                    // The arc is added after all of its attributes and children
                                    // are read.
                                    _CurrentAlignment.Curves.Add(curArc);
                                }
                                #endregion Alignment.CoordGeom.Curve
                            }

                            if (isSpiralExist)
                            {
                                break;
                            }
                        }
                        #endregion
                    }
                    // Once the matching alignment has been read, the search over Alignment nodes
                    // ends here.
                    if (!isSpiralExist)
                    {
                        break;
                    }
                    if (m_nSpiralMessageCount == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("SpiralsNotSupportedMessages"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Stop);
                        m_nSpiralMessageCount++;
                    }
                    isSpiralExist = false;
                    break;
                }
            }
            if (m_nSpiralMessageCount > 0)
            {
                m_bHasSpiral = true;
            }
            // One step is added per call, whether or not a matching alignment was found. After N
            // calls, the bar has moved N steps toward _nAlignmentCount.
            ProgressFrm.UpdateProgressBar(1);
            #endregion Alignment.Start
        }
        #endregion Methods

        #region  ParseCgPnts,CheckForDuplicateAlignments,CheckForDuplicateSurfaces,ConvertToRevitUnits

        /// <summary>
        /// Reads every CgPoint in the file into a dictionary keyed by integer. A numeric name gives
        /// the key directly, and any other name takes the previous key plus one. A clash moves the
        /// point up to the next free key. Coordinates are stored as read, in file units, and the
        /// callers convert them when they use them.
        /// </summary>
        private Dictionary<int, CgPoint> ParseCgPnts(XmlDocument _CurrentXMLDocument, string strLinearUnit)
        {
            // A single space separates the coordinate tokens of each CgPoint.
            char[] MyChar = { ' ' };
            Dictionary<int, CgPoint> ParseCgPnts = new Dictionary<int, CgPoint>();
            XmlNodeList nodeCgPoints = _CurrentXMLDocument.GetElementsByTagName("CgPoints");
            // Each CgPoints element gets its own progress window and its own name and index
            // counters, which start again at 0. All groups share one dictionary, so keys in a
            // later group move past keys already used.
            foreach (XmlNode cgPoints in nodeCgPoints)
            {
                XmlNodeList lstCgPoints = cgPoints.ChildNodes;
                // Each window's maximum is its element's child node count, which includes points
                // that are skipped below.
                ProgressBarForm Progressbar = new ProgressBarForm();
                Progressbar.ShowForm();
                Progressbar.Refresh();
                Progressbar.Message = EPShared.LocalRM.GetString("ProgressBarProcessingCogoPointsMessage");
                Progressbar.MinValue = 0;
                Progressbar.MaxValue = lstCgPoints.Count;
                // define name-paos, PntRef-index
                int name = 0, index = 0;
                string strCode = string.Empty;
                string strDesc = string.Empty;
                string strName = string.Empty;
                bool isPntRefDefined = false;
                bool bisValid = true;
                CgPoint acCgPnt = null;
                int nAdvanceFreq = 0;

                foreach (XmlNode cgPoint in lstCgPoints)
                {
                    strCode = string.Empty;
                    strDesc = string.Empty;
                    strName = string.Empty;
                    isPntRefDefined = false;
                    acCgPnt = null;
                    foreach (XmlAttribute attr in cgPoint.Attributes)
                    {
                        if (String.Compare(attr.Name, "name", true) == 0)
                        {
                            strName = attr.Value;
                            // An empty name counts as non-numeric, so it takes the next key and
                            // does not reach Convert.ToInt32.
                            bisValid = strName.Length > 0;
                            for (int i = 0; i < strName.Length; i++)
                            {
                                if (!char.IsDigit(strName[i]))
                                {
                                    bisValid = false;
                                    break;
                                }
                            }
                            if (bisValid)
                            {
                                // A name made only of digits becomes the key directly. An empty
                                // name is handled like any other non-numeric name.
                                name = Convert.ToInt32(strName);
                            }
                            else
                            {
                                // Non-numeric names continue from the last key: names 10, A, B
                                // give keys 10, 11, 12, and a group that starts with A gives A key
                                // 1.
                                name++;
                            }
                        }
                        else if (String.Compare(attr.Name, "code", true) == 0)
                        {
                            strCode = attr.Value;
                        }
                        else if (String.Compare(attr.Name, "desc", true) == 0)
                        {
                            strDesc = attr.Value;
                        }
                        else if (String.Compare(attr.Name, "PntRef", true) == 0)
                        {
                            // A digit-only PntRef sets index directly. Any other value moves index
                            // up by one from the last PntRef in this group.
                            bisValid = true;
                            for (int i = 0; i < attr.Value.Length; i++)
                            {
                                if (!char.IsDigit(attr.Value[i]))
                                {
                                    bisValid = false;
                                    break;
                                }
                            }
                            if (bisValid)
                            {
                                index = Convert.ToInt32(attr.Value);
                            }
                            else
                            {
                                index++;
                            }
                            isPntRefDefined = true;
                        }
                    }

                    // A point is stored when it has no PntRef, or when its PntRef number is not
                    // yet a key. With PntRef 4 and key 4 already present, the point is skipped
                    // entirely: it adds no entry, leaves the key used for the next point unchanged
                    // and advances no progress.
                    if (!isPntRefDefined || !ParseCgPnts.ContainsKey(index))
                    {
                        Eps_Point pntKeys = new Eps_Point();
                        int j = 1;

                        // Inline text gives northing, easting and elevation, stored in y, x and z
                        // without unit conversion.
                        string[] allPntKeys = cgPoint.InnerText.Split(MyChar);
                        foreach (string StrDouble in allPntKeys)
                        {
                            switch (j)
                            {
                                case 1:
                                    pntKeys.y = ValueConversion.Parse(StrDouble);
                                    break;
                                case 2:
                                    pntKeys.x = ValueConversion.Parse(StrDouble);
                                    break;
                                case 3:
                                    pntKeys.z = ValueConversion.Parse(StrDouble);
                                    break;
                                default:
                                    break;
                            }
                            j++;
                        }
                        // The CgPoint receives name before the free-key search below, so its own
                        // number can differ from the key it is stored under.
                        acCgPnt = new CgPoint(name, strCode, strDesc, strName, pntKeys);
                        if (name >= 0)
                        {
                            // Probing moves up one key at a time: names 5, 5, B are stored at keys
                            // 5 and 6, and B then gets 7 because name has already moved to 6.
                            while (ParseCgPnts.ContainsKey(name))
                            {
                                name++;
                            }
                            ParseCgPnts.Add(name, acCgPnt);
                        }

                        // Only stored points advance the count, so the bar can stop short.
                        // SetMaxValue below fills it before the window closes.
                        nAdvanceFreq = nAdvanceFreq + 1;
                        if (nAdvanceFreq == 100)
                        {
                            Progressbar.UpdateProgressBar(100);
                            nAdvanceFreq = 0;
                        }
                    }
                }
                Progressbar.SetMaxValue();
                // The calling thread pauses for 300 ms with the full bar on screen, then this
                // group's window is closed.
                System.Threading.Thread.Sleep(300);
                Progressbar.Close();
            }
            // A file without a CgPoints element yields an empty dictionary rather than null, so
            // the callers' lazy build does not run again.
            return ParseCgPnts;
        }

        /// <summary>
        /// The comparison respects case, so "Road" and "road" are not treated as duplicates and
        /// keep their names. The segment loader matches names with case respected too.
        /// </summary>
        private bool CheckForDuplicateAlignments(LandXMLAlignment _SelectedAlignment)
        {
            // A linear scan over the alignments already kept. Names that got a suffix take part in
            // their suffixed form, so a later A is compared with both A and A1.
            foreach (LandXMLAlignment aLandxmlAlignment in m_Alignments)
            {
                if (String.Compare(_SelectedAlignment.Name, aLandxmlAlignment.Name, false) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same scan for surfaces: SurfaceName is compared, case respected, with the surfaces
        /// already in m_Surfaces. A surface dropped for having no points is not in the list, so it
        /// never counts as an earlier copy.
        /// </summary>
        private bool CheckForDuplicateSurfaces(LandXMLSurface _SelectedSurface)
        {
            foreach (LandXMLSurface aLandxmlSurface in m_Surfaces)
            {
                if (String.Compare(_SelectedSurface.SurfaceName, aLandxmlSurface.SurfaceName, false) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Converts one length from the file's linear unit to decimal feet. Feet units come back as
        /// given, mile and kilometer use fixed factors, and inch, millimeter, centimeter and meter
        /// go through RevitGeometry.ConvertLinearValue. Examples: 3 mile gives 15840, and 2
        /// kilometer gives 6561.6798.
        /// </summary>
        private double ConvertToRevitUnits(string _strLandXMLUnit, double _dValue)
        {
            DisplayUnitType revitLengthUnits = DisplayUnitType.DUT_DECIMAL_FEET;
            #region If the LandXML Length Unit belongs to foot category
            // The feet test uses four localized resource strings plus the literal USSurveyFoot,
            // compared ignoring case. US survey feet are returned unchanged, with no scaling to
            // international feet.
            if (String.Compare(_strLandXMLUnit, EPShared.LocalRM.GetString("LinearUnitfootString_Lower"), true) == 0 || String.Compare(_strLandXMLUnit, EPShared.LocalRM.GetString("LinearUnitfeetString_Lower"), true) == 0 || String.Compare(_strLandXMLUnit, EPShared.LocalRM.GetString("LinearUnitFootString_Upper"), true) == 0 || String.Compare(_strLandXMLUnit, EPShared.LocalRM.GetString("LinearUnitFeetString_Upper"), true) == 0 || String.Compare(_strLandXMLUnit, "USSurveyFoot", true) == 0)
            {
                return _dValue;
            }
            #endregion If the LandXML Length Unit belongs to foot category
            else if (String.Compare(_strLandXMLUnit, "inch", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_DECIMAL_INCHES; }
            else if (String.Compare(_strLandXMLUnit, "mile", true) == 0) { return _dValue * 5280.0; }
            else if (String.Compare(_strLandXMLUnit, "millimeter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_MILLIMETERS; }
            else if (String.Compare(_strLandXMLUnit, "centimeter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_CENTIMETERS; }
            else if (String.Compare(_strLandXMLUnit, "meter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_METERS; }
            else if (String.Compare(_strLandXMLUnit, "kilometer", true) == 0) { return (_dValue * 3280.8399); }

            // A unit string that matches no branch leaves the source type as decimal feet, so the
            // value is passed through a feet-to-feet conversion.
            return RevitGeometry.ConvertLinearValue(_dValue, revitLengthUnits, DisplayUnitType.DUT_DECIMAL_FEET);
        }
        /// <summary>
        /// Converts a curve delta from the file's angular unit to radians, chosen by name with case
        /// ignored. Radians are returned as given, and grads are multiplied by
        /// EPC_GRADS_TO_RADIANS. Decimal degrees go through DecimalDegreesToRadians. Decimal
        /// dd.mm.ss is written as fixed-width text and read by ConvertDMSToRadians.
        /// </summary>
        private double ConvertToRevitAngularUnits(string _strLandXMLUnit, double _dValue)
        {
            double dRadians = 0.0;
            if (String.Compare(_strLandXMLUnit, "radians", true) == 0)
            {
                dRadians = _dValue;
            }
            else if (String.Compare(_strLandXMLUnit, "grads", true) == 0)
            {
                // EPC_GRADS_TO_RADIANS is pi/200, so 100 grads gives about 1.5708 and 400 grads a
                // full turn.
                dRadians = EPC_GRADS_TO_RADIANS * _dValue;
            }
            else if (String.Compare(_strLandXMLUnit, "decimal degrees", true) == 0)
            {
                dRadians = DecimalDegreesToRadians(_dValue);
            }
            else if (String.Compare(_strLandXMLUnit, "decimal dd.mm.ss", true) == 0)
            {
                // The value is written with three integer digits and four decimals, then cut by
                // position. Example: 12.3045 becomes 012.3045 and is read as 12 degrees, 30
                // minutes, 45 seconds, which is 12.5125 degrees or about 0.21838 radians.
                dRadians = ConvertDMSToRadians(_dValue.ToString("000.0000"));
            }
            // A unit that matches no branch leaves dRadians at 0, so such a curve gets a zero
            // delta.
            return dRadians;
        }
        #endregion  ParseCgPnts,CheckForDuplicateAlignments,CheckForDuplicateSurfaces,ConvertToRevitUnits

        #region ConvertPntsToUnitsPnts, ConvertDecimalDegreesToRadians
        /// <summary>
        /// List form of the linear conversion. It picks the unit once, clears _RevitPntList, then
        /// adds one new Eps_Point in decimal feet for each input point. The input points are not
        /// modified.
        /// </summary>
        private void ConvertPntsToUnitsPnts(List<Eps_Point> _AllPnts, ref List<Eps_Point> _RevitPntList, string _strLinearUnit)
        {
            _RevitPntList.Clear();
            DisplayUnitType revitLengthUnits = DisplayUnitType.DUT_DECIMAL_FEET;

            // blnFootAngle marks the feet units, whose coordinates are copied without scaling.
            bool blnFootAngle = false;
            if (String.Compare(_strLinearUnit, EPShared.LocalRM.GetString("LinearUnitfootString_Lower"), true) == 0 || String.Compare(_strLinearUnit, EPShared.LocalRM.GetString("LinearUnitfeetString_Lower"), true) == 0 || String.Compare(_strLinearUnit, EPShared.LocalRM.GetString("LinearUnitFootString_Upper"), true) == 0 || String.Compare(_strLinearUnit, EPShared.LocalRM.GetString("LinearUnitFeetString_Upper"), true) == 0 || String.Compare(_strLinearUnit, "USSurveyFoot", true) == 0)
            {
                blnFootAngle = true;
            }
            else if (String.Compare(_strLinearUnit, "inch", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_DECIMAL_INCHES; }
            else if (String.Compare(_strLinearUnit, "millimeter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_MILLIMETERS; }
            else if (String.Compare(_strLinearUnit, "centimeter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_CENTIMETERS; }
            else if (String.Compare(_strLinearUnit, "meter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_METERS; }

            foreach (Eps_Point CurPoint in _AllPnts)
            {
                Eps_Point RevitPoint = null;
                if (blnFootAngle)
                {
                    RevitPoint = new Eps_Point(CurPoint.x, CurPoint.y, CurPoint.z);
                }
                else if (String.Compare(_strLinearUnit, "mile", true) == 0)
                {
                    double dX = CurPoint.x * 5280.0;
                    double dY = CurPoint.y * 5280.0;
                    double dZ = CurPoint.z * 5280.0;
                    RevitPoint = new Eps_Point(dX, dY, dZ);
                }
                else if (String.Compare(_strLinearUnit, "kilometer", true) == 0)
                {
                    double dX = CurPoint.x * 3280.8399;
                    double dY = CurPoint.y * 3280.8399;
                    double dZ = CurPoint.z * 3280.8399;
                    RevitPoint = new Eps_Point(dX, dY, dZ);
                }
                else
                {
                    // The remaining units, including a name matched by no branch above, go through
                    // RevitGeometry.ConvertLinearValue. The source type is the one chosen before
                    // the loop, or decimal feet when nothing matched.
                    double dX = RevitGeometry.ConvertLinearValue(CurPoint.x, revitLengthUnits, DisplayUnitType.DUT_DECIMAL_FEET);
                    double dY = RevitGeometry.ConvertLinearValue(CurPoint.y, revitLengthUnits, DisplayUnitType.DUT_DECIMAL_FEET);
                    double dZ = RevitGeometry.ConvertLinearValue(CurPoint.z, revitLengthUnits, DisplayUnitType.DUT_DECIMAL_FEET);
                    RevitPoint = new Eps_Point(dX, dY, dZ);
                }
                _RevitPntList.Add(RevitPoint);
            }
        }
        /// <summary>
        /// Single-point form of the same conversion, used for alignment points taken from the
        /// CgPoint dictionary. It returns a new point and does not modify CurPoint.
        /// </summary>
        private Eps_Point ConvertPntToUnitsPnt(Eps_Point CurPoint, string _strLinearUnit)
        {
            DisplayUnitType revitLengthUnits = DisplayUnitType.DUT_DECIMAL_FEET;
            bool blnFootAngle = false;
            if (String.Compare(_strLinearUnit, EPShared.LocalRM.GetString("LinearUnitfootString_Lower"), true) == 0 || String.Compare(_strLinearUnit, EPShared.LocalRM.GetString("LinearUnitfeetString_Lower"), true) == 0 || String.Compare(_strLinearUnit, EPShared.LocalRM.GetString("LinearUnitFootString_Upper"), true) == 0 || String.Compare(_strLinearUnit, EPShared.LocalRM.GetString("LinearUnitFeetString_Upper"), true) == 0 || String.Compare(_strLinearUnit, "USSurveyFoot", true) == 0)
            {
                blnFootAngle = true;
            }
            else if (String.Compare(_strLinearUnit, "inch", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_DECIMAL_INCHES; }
            else if (String.Compare(_strLinearUnit, "millimeter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_MILLIMETERS; }
            else if (String.Compare(_strLinearUnit, "centimeter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_CENTIMETERS; }
            else if (String.Compare(_strLinearUnit, "meter", true) == 0) { revitLengthUnits = DisplayUnitType.DUT_METERS; }

            Eps_Point RevitPoint = null;
            if (blnFootAngle)
            {
                RevitPoint = new Eps_Point(CurPoint.x, CurPoint.y, CurPoint.z);
            }
            else if (String.Compare(_strLinearUnit, "mile", true) == 0)
            {
                double dX = CurPoint.x * 5280.0;
                double dY = CurPoint.y * 5280.0;
                double dZ = CurPoint.z * 5280.0;
                RevitPoint = new Eps_Point(dX, dY, dZ);
            }
            else if (String.Compare(_strLinearUnit, "kilometer", true) == 0)
            {
                double dX = CurPoint.x * 3280.8399;
                double dY = CurPoint.y * 3280.8399;
                double dZ = CurPoint.z * 3280.8399;
                RevitPoint = new Eps_Point(dX, dY, dZ);
            }
            else
            {
                double dX = RevitGeometry.ConvertLinearValue(CurPoint.x, revitLengthUnits, DisplayUnitType.DUT_DECIMAL_FEET);
                double dY = RevitGeometry.ConvertLinearValue(CurPoint.y, revitLengthUnits, DisplayUnitType.DUT_DECIMAL_FEET);
                double dZ = RevitGeometry.ConvertLinearValue(CurPoint.z, revitLengthUnits, DisplayUnitType.DUT_DECIMAL_FEET);
                RevitPoint = new Eps_Point(dX, dY, dZ);
            }
            return RevitPoint;
        }
        /// <summary>
        /// This method converts decimal degrees into radians
        /// </summary>
        /// <param name="_dDecimalDegrees"> Decimal Degree</param>
        /// <returns>double Radians</returns>
        public static double DecimalDegreesToRadians(double _dDecimalDegrees)
        {
            // Example: 90 gives pi/2, about 1.5708, and 180 gives pi.
            return (_dDecimalDegrees * (Math.PI / 180.0));
        }
        /// <summary>
        /// This method converts degrees minutes seconds into radians
        /// </summary>
        /// <param name="_strDMS">DMS string</param>
        /// <returns>double Radians</returns>
        private double ConvertDMSToRadians(string _strDMS)
        {
            double dRadians = 0.0;
            int Sign, Degrees = 0, Minutes = 0;
            double Seconds = 0.0;

            SeperateDMS(_strDMS, ref Degrees, ref Minutes, ref Seconds);

            // The sign comes from the degrees part alone. DMSToRadians applies it to the absolute
            // values, so minutes and seconds increase the size of the angle in both branches.
            if (Degrees >= 0)
            {
                Sign = 1;
                DMSToRadians(ref dRadians, Sign, Degrees, Minutes, Seconds);
            }
            else
            {
                Sign = -1;
                DMSToRadians(ref dRadians, Sign, Degrees, Minutes, Seconds);
            }

            return dRadians;
        }
        /// <summary>
        /// Reads the fixed-width text made by ConvertToRevitAngularUnits by position. Characters 0
        /// to 2 are degrees, character 3 is the separator and is skipped, 4 and 5 are minutes, and
        /// 6 and 7 are seconds. For a value below 1000, the four-decimal format gives exactly these
        /// eight characters, so 012.3045 yields 12, 30 and 45.
        /// </summary>
        private void SeperateDMS(string _strDMS, ref int _nDegree, ref int _nMin, ref double _dSec)
        {
            string strdg = _strDMS.Substring(0, 3);
            string strmin = _strDMS.Substring(4, 2);
            string strsec = _strDMS.Substring(6, 2);

            _nDegree = Convert.ToInt32(strdg);
            _nMin = Convert.ToInt32(strmin);
            _dSec = ValueConversion.ToDouble(strsec);
        }
        /// <summary>
        /// Converts Degrees Minutes seconds to radians
        /// </summary>
        /// <param name="_dRadians">Radian</param>
        /// <param name="_nSign">+ve or -ve</param>
        /// <param name="_nDegrees">Degrees</param>
        /// <param name="_nMinutes">Minutes</param>
        /// <param name="_dSeconds">seconds</param>
        public static void DMSToRadians(ref double _dRadians, int _nSign, int _nDegrees, int _nMinutes, double _dSeconds)
        {
            // Example: sign 1 with 12 degrees, 30 minutes and 45 seconds gives (12 + 0.5 + 0.0125)
            // times pi/180, about 0.21838 radians. Sign -1 gives the negative of that.
            _dRadians = _nSign * ((Math.Abs(_nDegrees) + Math.Abs((double)_nMinutes) / 60.0 + Math.Abs(_dSeconds) / 3600.0) * (Math.PI / 180.0));
        }
        #endregion ConvertPntsToUnitsPnts, ConvertDecimalDegreesToRadians

        #region Getters

        /// <summary>
        /// Returns the list object itself, not a copy, so changes made through it are seen by this
        /// parser.
        /// </summary>
        public List<LandXMLSurface> Surfaces
        {
            get { return m_Surfaces; }
        }
        /// <summary>
        /// The same live list that ParseLandXMLAlignments fills and ParseLandXMLAlignmentSegments
        /// reads names from.
        /// </summary>
        public List<LandXMLAlignment> Allignments
        {
            get { return m_Alignments; }
        }

        /// <summary>
        /// The path given to the constructor, which each parse method loads again.
        /// </summary>
        public String FileName
        {
            get { return m_strFileName; }
        }

        /// <summary>
        /// True once either alignment method has shown a spiral warning. It stays false until
        /// alignment parsing has met a spiral.
        /// </summary>
        public bool HasSpiral
        {
            get { return m_bHasSpiral; }
        }

        #endregion Getters

    }
}
