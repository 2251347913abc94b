/*
 * Gives managed code one entry point to a native library of licensing, plane and 3D geometry,
 * calculation, support-path and topography routines. Each public wrapper that reaches native code
 * tests ApplicationUtility.Is64BitInstall and forwards to the import of the same name in one of
 * two private classes: Externalx86, bound to SITESWrapperx86.dll, or Externalx64, bound to
 * SitesDLLWrapper.dll. Point, line and arc arguments are copied into unmanaged HGlobal blocks and
 * passed as raw pointers, and output blocks are read back into managed objects after the native
 * call. Scalar results come back through ref doubles or the native return value. The topography
 * methods lay out whole arrays one after another in memory, then rebuild managed arrays from
 * native pointers and counts. The class keeps no state of its own beyond one buffer-size constant.
 */
using System;
using System.Runtime.InteropServices;

namespace DraviLix
{
    /// <summary>
    /// Holds only static members: one public wrapper per native routine plus two private nested
    /// import classes. Callers therefore see one API whatever the process bitness, and they never
    /// reference an import class directly.
    /// </summary>
    public class EPSharedExternal
    {
        /// <summary>
        /// Capacity, in characters, of the StringBuilder that eplFilP_GetSupportPath creates. The
        /// interop marshaler hands native code a buffer of this capacity to write the path into, so
        /// the path the native side produces has to fit within it. Because this is a const, its
        /// value is compiled into any assembly that reads it.
        /// </summary>
        public const int m_nMaxStringBuilderSize = 32767;

        #region GetLicense
        //*********************************************************************
        //  eplLicM_GetLicense
        //*********************************************************************
        public static bool eplLicM_GetLicense()
        {
            // Reads ApplicationUtility.Is64BitInstall on every call rather than once, then returns
            // the native bool unchanged. All seven license wrappers in this region share this
            // shape: no arguments, one native call, and no structure marshaling, so they allocate
            // nothing and have nothing to release.
            if (!ApplicationUtility.Is64BitInstall)
            {
                // The false branch goes to the x86 import bound to SITESWrapperx86.dll. The
                // property has to agree with the real process bitness, because loading a library
                // built for the other architecture throws BadImageFormatException on the first
                // call.
                return Externalx86.eplLM_GetLicense();
            }
            else
            {
                // The true branch uses the x64 import bound to SitesDLLWrapper.dll. Both imports
                // share the entry-point name, so only the library differs.
                return Externalx64.eplLM_GetLicense();
            }
        }

        //*********************************************************************
        //  IsNodeLicense
        //*********************************************************************
        public static bool eplLicM_IsNodeLicense()
        {
            // Forwards the eplLM_IsNodeLicense query. Nothing is cached here, so each call goes
            // into native code again and reflects whatever state the native side holds at that
            // moment.
            if (!ApplicationUtility.Is64BitInstall)
            {
                return Externalx86.eplLM_IsNodeLicense();
            }
            else
            {
                return Externalx64.eplLM_IsNodeLicense();
            }
        }

        //*********************************************************************
        //  LicenseManagement
        //*********************************************************************
        public static bool eplLicM_LicenseManagement()
        {
            // Forwards eplLM_LicenseManagement with no arguments. Any effect it has lives entirely
            // on the native side; this wrapper only relays the bool it returns.
            if (!ApplicationUtility.Is64BitInstall)
            {
                return Externalx86.eplLM_LicenseManagement();
            }
            else
            {
                return Externalx64.eplLM_LicenseManagement();
            }
        }

        //*********************************************************************
        //  IsBorrowedNetworkLicense
        //*********************************************************************
        public static bool eplLicM_IsBorrowedNetworkLicense()
        {
            // Relays eplLM_IsBorrowedNetworkLicense. The default P/Invoke marshaling reads the
            // result as a 4-byte Win32 BOOL, so any nonzero native value arrives here as true.
            if (!ApplicationUtility.Is64BitInstall)
            {
                return Externalx86.eplLM_IsBorrowedNetworkLicense();
            }
            else
            {
                return Externalx64.eplLM_IsBorrowedNetworkLicense();
            }
        }

        //*********************************************************************
        //  BorrowNetworkLicense
        //*********************************************************************
        public static bool eplLicM_BorrowNetworkLicense()
        {
            // Relays eplLM_BorrowNetworkLicense. The wrapper passes no parameters, so every
            // setting the borrow relies on has to be known to the native side already.
            if (!ApplicationUtility.Is64BitInstall)
            {
                return Externalx86.eplLM_BorrowNetworkLicense();
            }
            else
            {
                return Externalx64.eplLM_BorrowNetworkLicense();
            }
        }

        //*********************************************************************
        //  ReturnBorrowedLicense
        //*********************************************************************
        public static bool eplLicM_ReturnBorrowedLicense()
        {
            // Relays eplLM_ReturnBorrowedLicense. This class enforces no ordering between it and
            // eplLicM_BorrowNetworkLicense, so any sequencing rule between them lives in the
            // callers or in the native library.
            if (!ApplicationUtility.Is64BitInstall)
            {
                return Externalx86.eplLM_ReturnBorrowedLicense();
            }
            else
            {
                return Externalx64.eplLM_ReturnBorrowedLicense();
            }
        }

        //*********************************************************************
        //  ReturnLicense
        //*********************************************************************
        public static bool eplLicM_ReturnLicense()
        {
            // Relays eplLM_ReturnLicense and returns its bool. As with the other license calls, no
            // unmanaged memory is allocated, so there is nothing to free afterwards.
            if (!ApplicationUtility.Is64BitInstall)
            {
                return Externalx86.eplLM_ReturnLicense();
            }
            else
            {
                return Externalx64.eplLM_ReturnLicense();
            }
        }
        #endregion

        #region Geometry Engine
        //*********************************************************************
        // eplGeoE_ArePntsDuplicates2D()
        //*********************************************************************
        public static bool eplGeoE_ArePntsDuplicates2D
        (
            Eps_Point _FirstCheckPnt,
            Eps_Point _SecondCheckPnt
        )
        {
            // Convenience overload that fixes the tolerance at 1e-5 (0.00001) and delegates to the
            // three-argument version. Changing this literal changes the outcome for every caller
            // that leaves the tolerance out.
            return (eplGeoE_ArePntsDuplicates2D(_FirstCheckPnt,
                                                _SecondCheckPnt,
                                                1e-5));
        }

        /// <summary>
        /// Copies both points to unmanaged memory and hands the two pointers and the tolerance to
        /// the native 2D duplicate test. It frees both blocks and then returns the native verdict.
        /// </summary>
        public static bool eplGeoE_ArePntsDuplicates2D
        (
            Eps_Point _FirstCheckPnt,
            Eps_Point _SecondCheckPnt,
            double _dTolerance
        )
        {
            // Both branches overwrite this value, so the initial false is only a placeholder and
            // never reaches the caller.
            bool bTestBool = false;
            // Marshal.SizeOf on the instance gives the unmanaged size of its layout, so the block
            // matches what StructureToPtr writes. The native side receives the address of this
            // block, not the managed object.
            IntPtr pFirstCheckPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_FirstCheckPnt));
            Marshal.StructureToPtr(_FirstCheckPnt, pFirstCheckPnt, true);
            // The second point gets its own block. The two pointers go to native code in parameter
            // order, first then second.
            IntPtr pSecondCheckPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_SecondCheckPnt));
            Marshal.StructureToPtr(_SecondCheckPnt, pSecondCheckPnt, true);

            // Bitness selects the import. Both imports take identical arguments, so the two
            // branches have to stay in step whenever one of them is edited.
            if (!ApplicationUtility.Is64BitInstall)
            {
                bTestBool = Externalx86.eplDLLGeoE_ArePntsDuplicates2D(pFirstCheckPnt,
                                                                       pSecondCheckPnt,
                                                                       _dTolerance);
            }
            else
            {
                bTestBool = Externalx64.eplDLLGeoE_ArePntsDuplicates2D(pFirstCheckPnt,
                                                                       pSecondCheckPnt,
                                                                       _dTolerance);
            }
            // The point blocks are freed only after the native call has returned, because the
            // native function reads through these pointers during the call. The pointers must not
            // be used after this.
            Marshal.FreeHGlobal(pFirstCheckPnt);
            Marshal.FreeHGlobal(pSecondCheckPnt);

            return (bTestBool);
        }

        //*********************************************************************
        // eplGeoE_CalcHorzAngByThreePnts()
        //*********************************************************************
        public static int eplGeoE_CalcHorzAngByThreePnts
        (
            Eps_Point _StartPnt,
            Eps_Point _Vertex,
            Eps_Point _EndPnt,
            int _nAngleType,
            ref double _dAngle,
            double _dPointTol
        )
        {
            // Marshals the start, vertex and end points into three separate blocks, handed to
            // native code in that order. Swapping arguments changes which point the import
            // receives as _pVertex.
            IntPtr pStartPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_StartPnt));
            Marshal.StructureToPtr(_StartPnt, pStartPnt, true);
            IntPtr pVertex = Marshal.AllocHGlobal(Marshal.SizeOf(_Vertex));
            Marshal.StructureToPtr(_Vertex, pVertex, true);
            IntPtr pEndPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_EndPnt));
            Marshal.StructureToPtr(_EndPnt, pEndPnt, true);

            // Holds the native int return value. The angle itself travels through the caller's
            // _dAngle by ref, so native code writes the caller's variable directly.
            int nResult = 0;
            // _nAngleType and _dPointTol pass through unchanged. This wrapper validates neither,
            // so their accepted values are whatever the native routine accepts.
            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_CalcHorzAngByThreePnts(pStartPnt,
                                                                        pVertex,
                                                                        pEndPnt,
                                                                        _nAngleType,
                                                                        ref _dAngle,
                                                                        _dPointTol);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_CalcHorzAngByThreePnts(pStartPnt,
                                                                        pVertex,
                                                                        pEndPnt,
                                                                        _nAngleType,
                                                                        ref _dAngle,
                                                                        _dPointTol);
            }

            // All three blocks were inputs only, so they are released without reading anything
            // back from them.
            Marshal.FreeHGlobal(pStartPnt);
            Marshal.FreeHGlobal(pVertex);
            Marshal.FreeHGlobal(pEndPnt);
            return (nResult);
        }

        //*********************************************************************
        // eplGeoE_NormalizeRadians()
        //*********************************************************************
        public static double eplGeoE_NormalizeRadians
        (
            double _dAngle
        )
        {
            // Starts at 0.0 and is filled by the native routine through ref. The wrapper returns
            // whatever the native side left there, so 0.0 comes back if nothing was written.
            double dReturnValue = 0.0;
            // No structures are involved: the only marshaling is the input double by value and the
            // result double by reference, so there is no allocation to free.
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_NormalizeRadians(_dAngle,
                                                        ref dReturnValue);
            }
            else
            {
                Externalx64.eplDLLGeoE_NormalizeRadians(_dAngle,
                                                        ref dReturnValue);
            }
            return (dReturnValue);
        }

        //*********************************************************************
        // eplGeoE_CalcHorzDirBtwnTwoPnts()
        //*********************************************************************
        public static int eplGeoE_CalcHorzDirBtwnTwoPnts
        (
            Eps_Point _FirstPnt,
            Eps_Point _SecondPnt,
            ref double _dDirection
        )
        {
            // Overload that supplies a minimum distance of 1e-5. It forwards the caller's
            // _dDirection by ref, so the direction is written straight into the caller's variable.
            return (eplGeoE_CalcHorzDirBtwnTwoPnts(_FirstPnt,
                                                   _SecondPnt,
                                                   ref _dDirection,
                                                   1e-5));
        }

        /// <summary>
        /// Marshals both points, calls the native direction routine with the minimum distance, and
        /// returns its int. The direction result goes to _dDirection by ref.
        /// </summary>
        public static int eplGeoE_CalcHorzDirBtwnTwoPnts
        (
            Eps_Point _FirstPnt,
            Eps_Point _SecondPnt,
            ref double _dDirection,
            double _dMinDist
        )
        {
            IntPtr pFirstPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_FirstPnt));
            Marshal.StructureToPtr(_FirstPnt, pFirstPnt, true);
            IntPtr pSecondPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_SecondPnt));
            Marshal.StructureToPtr(_SecondPnt, pSecondPnt, true);

            int nResult = 0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_CalcHorzDirBtwnTwoPnts(pFirstPnt,
                                                                        pSecondPnt,
                                                                        ref _dDirection,
                                                                        _dMinDist);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_CalcHorzDirBtwnTwoPnts(pFirstPnt,
                                                                        pSecondPnt,
                                                                        ref _dDirection,
                                                                        _dMinDist);
            }
            // Both blocks are freed after the call. The direction was already delivered through
            // the ref parameter, so nothing is read back from unmanaged memory.
            Marshal.FreeHGlobal(pFirstPnt);
            Marshal.FreeHGlobal(pSecondPnt);
            return (nResult);
        }

        /// <summary>
        /// Overload that fixes the minimum distance at 1e-5 and forwards to the four-argument
        /// version. The distance reaches the caller through _dDistance.
        /// </summary>
        public static int eplGeoE_CalcHorzDistBtwnTwoPnts
        (
            Eps_Point _FirstPnt,
            Eps_Point _SecondPnt,
            ref double _dDistance
        )
        {
            return (eplGeoE_CalcHorzDistBtwnTwoPnts(_FirstPnt,
                                                    _SecondPnt,
                                                    ref _dDistance,
                                                    1e-5));
        }

        /// <summary>
        /// Follows the same marshal, call and free sequence as the direction wrapper above, but is
        /// bound to the native horizontal-distance routine. The native int is returned and the
        /// distance arrives by ref.
        /// </summary>
        public static int eplGeoE_CalcHorzDistBtwnTwoPnts
        (
            Eps_Point _FirstPnt,
            Eps_Point _SecondPnt,
            ref double _dDistance,
            double _dMinDist
        )
        {
            IntPtr pFirstPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_FirstPnt));
            Marshal.StructureToPtr(_FirstPnt, pFirstPnt, true);
            IntPtr pSecondPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_SecondPnt));
            Marshal.StructureToPtr(_SecondPnt, pSecondPnt, true);

            int nResult = 0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_CalcHorzDistBtwnTwoPnts(pFirstPnt,
                                                                         pSecondPnt,
                                                                         ref _dDistance,
                                                                         _dMinDist);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_CalcHorzDistBtwnTwoPnts(pFirstPnt,
                                                                         pSecondPnt,
                                                                         ref _dDistance,
                                                                         _dMinDist);
            }
            Marshal.FreeHGlobal(pFirstPnt);
            Marshal.FreeHGlobal(pSecondPnt);
            return (nResult);
        }

        //*********************************************************************
        // eplGeoE_CalcPolarToXY()
        //*********************************************************************
        public static void eplGeoE_CalcPolarToXY
        (
            Eps_Point _StartPnt,
            double _dPolarDirection,
            double _dPolarDistance,
            ref Eps_Point _NewPnt
        )
        {
            // Replaces the caller's reference with a fresh point, so an object passed in is never
            // modified. The new instance sizes the output block and also receives the native
            // result.
            _NewPnt = new Eps_Point();
            // The start point is the only structured input, and it is copied out before the call.
            IntPtr pStartPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_StartPnt));
            Marshal.StructureToPtr(_StartPnt, pStartPnt, true);
            // The output block is allocated but not initialized. Its bytes carry meaning only
            // after the native routine writes the point into them.
            IntPtr pNewPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_NewPnt));
            // Direction and distance are passed by value as given. Any angle unit or normalization
            // rule belongs to the native routine, not to this wrapper.
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcPolarToXY(pStartPnt,
                                                     _dPolarDirection,
                                                     _dPolarDistance,
                                                     pNewPnt);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcPolarToXY(pStartPnt,
                                                     _dPolarDirection,
                                                     _dPolarDistance,
                                                     pNewPnt);
            }
            // The PtrToStructure overload that takes an object fills that existing instance in
            // place, which is why _NewPnt was created first. This copy must run before the output
            // block is freed.
            Marshal.PtrToStructure(pNewPnt, _NewPnt);
            // Both blocks are freed once the result has been copied into managed memory.
            Marshal.FreeHGlobal(pStartPnt);
            Marshal.FreeHGlobal(pNewPnt);
        }

        //*********************************************************************
        // eplGeoE_FindStaOffPointAlongArc()
        //*********************************************************************
        public static void eplGeoE_FindStaOffPointAlongArc
        (
            Eps_Arc _Arc,
            double _dStation,
            double _dOffset,
            ref Eps_Point _StaOffPnt
        )
        {
            // Creates the result point first, both to size the output block and to serve as the
            // fill target. The arc is the only structured input and is copied out before the
            // native call.
            _StaOffPnt = new Eps_Point();
            // Marshal.SizeOf(_Arc) measures the runtime arc instance, so the block size follows
            // whatever layout that type declares.
            IntPtr pArc = Marshal.AllocHGlobal(Marshal.SizeOf(_Arc));
            Marshal.StructureToPtr(_Arc, pArc, true);
            IntPtr pStaOffPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_StaOffPnt));

            // Station and offset go by value, and the native routine writes the resulting point
            // into pStaOffPnt.
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_FindStaOffPointAlongArc(pArc,
                                                               _dStation,
                                                               _dOffset,
                                                               pStaOffPnt);
            }
            else
            {
                Externalx64.eplDLLGeoE_FindStaOffPointAlongArc(pArc,
                                                               _dStation,
                                                               _dOffset,
                                                               pStaOffPnt);
            }
            // Copies the native result into the new point before both blocks are released.
            Marshal.PtrToStructure(pStaOffPnt, _StaOffPnt);
            Marshal.FreeHGlobal(pArc);
            Marshal.FreeHGlobal(pStaOffPnt);
        }

        //*********************************************************************
        // eplGeoE_FindStaOffPointAlongLine()
        //*********************************************************************
        public static void eplGeoE_FindStaOffPointAlongLine
        (
            Eps_Line _Line,
            double _dStation,
            double _dOffset,
            ref Eps_Point _StaOffPnt
        )
        {
            // Line counterpart of the arc routine above: the same sizing and the same in-place
            // read-back, with a line structure as the reference geometry.
            _StaOffPnt = new Eps_Point();
            IntPtr pLine = Marshal.AllocHGlobal(Marshal.SizeOf(_Line));
            Marshal.StructureToPtr(_Line, pLine, true);
            IntPtr pStaOffPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_StaOffPnt));

            // Only the line and the output point are pointers; station and offset stay plain
            // doubles passed by value.
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_FindStaOffPointAlongLine(pLine,
                                                                _dStation,
                                                                _dOffset,
                                                                pStaOffPnt);
            }
            else
            {
                Externalx64.eplDLLGeoE_FindStaOffPointAlongLine(pLine,
                                                                _dStation,
                                                                _dOffset,
                                                                pStaOffPnt);
            }
            // The read-back comes before the frees. Reversing those steps would read memory that
            // has already been released.
            Marshal.PtrToStructure(pStaOffPnt, _StaOffPnt);
            Marshal.FreeHGlobal(pLine);
            Marshal.FreeHGlobal(pStaOffPnt);
        }

        //*********************************************************************
        // eplGeoE_CalcTangentDirOfArc()
        //*********************************************************************
        public static void eplGeoE_CalcTangentDirOfArc
        (
            Eps_Point _ArcPnt,
            Eps_Point _RadiusPnt,
            int _nArcDirection,
            ref double _dTangentDir
        )
        {
            // Produces its result entirely through the ref double, so no output block is
            // allocated. Only the arc point and the radius point are copied out.
            IntPtr pArcPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_ArcPnt));
            Marshal.StructureToPtr(_ArcPnt, pArcPnt, true);
            IntPtr pRadiusPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_RadiusPnt));
            Marshal.StructureToPtr(_RadiusPnt, pRadiusPnt, true);

            // _nArcDirection passes through unchanged; its meaning is defined by the native
            // routine, not here.
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcTangentDirOfArc(pArcPnt,
                                                           pRadiusPnt,
                                                           _nArcDirection,
                                                           ref _dTangentDir);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcTangentDirOfArc(pArcPnt,
                                                           pRadiusPnt,
                                                           _nArcDirection,
                                                           ref _dTangentDir);
            }
            // Both input blocks are released after the call; nothing needs to be read back from
            // them.
            Marshal.FreeHGlobal(pArcPnt);
            Marshal.FreeHGlobal(pRadiusPnt);
        }

        //*********************************************************************
        // eplGeoE_CalcStationOffsetAlongLine()
        //*********************************************************************
        public static int eplGeoE_CalcStationOffsetAlongLine
        (
            Eps_Point _Point,
            Eps_Line _Line,
            ref double _dStation,
            ref double _dOffset,
            double _dStaTolerance
        )
        {
            // Marshals the query point and the line, then lets native code write station and
            // offset into the caller's two ref doubles. The int the native routine returns becomes
            // the method result.
            IntPtr pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_Point));
            Marshal.StructureToPtr(_Point, pPoint, true);
            IntPtr pLine = Marshal.AllocHGlobal(Marshal.SizeOf(_Line));
            Marshal.StructureToPtr(_Line, pLine, true);
            int nResult = 0;

            // Unlike the arc version, this method has no overload that supplies a default
            // tolerance, so every caller has to pass _dStaTolerance.
            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_CalcStationOffsetAlongLine(pPoint,
                                                                            pLine,
                                                                            ref _dStation,
                                                                            ref _dOffset,
                                                                            _dStaTolerance);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_CalcStationOffsetAlongLine(pPoint,
                                                                            pLine,
                                                                            ref _dStation,
                                                                            ref _dOffset,
                                                                            _dStaTolerance);
            }

            // Frees the point and line blocks; station and offset already live in the caller's
            // variables.
            Marshal.FreeHGlobal(pPoint);
            Marshal.FreeHGlobal(pLine);
            return nResult;
        }

        //*********************************************************************
        // eplGeoE_CalcStationOffsetAlongArc()
        //*********************************************************************
        public static int eplGeoE_CalcStationOffsetAlongArc
        (
            Eps_Point _Point,
            Eps_Arc _Arc,
            ref double _dStation,
            ref double _dOffset
        )
        {
            // Overload that fixes the station tolerance at 1e-5 and forwards both ref results
            // straight through to the five-argument version.
            return (eplGeoE_CalcStationOffsetAlongArc(_Point,
                                                      _Arc,
                                                      ref _dStation,
                                                      ref _dOffset,
                                                      1e-5));
        }

        /// <summary>
        /// Marshals the point and the arc, calls the native station/offset routine for arcs, and
        /// returns its int. Station and offset are written into the caller's variables by ref.
        /// </summary>
        public static int eplGeoE_CalcStationOffsetAlongArc
        (
            Eps_Point _Point,
            Eps_Arc _Arc,
            ref double _dStation,
            ref double _dOffset,
            double _dStaTolerance
        )
        {
            IntPtr pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_Point));
            Marshal.StructureToPtr(_Point, pPoint, true);
            IntPtr pArc = Marshal.AllocHGlobal(Marshal.SizeOf(_Arc));
            Marshal.StructureToPtr(_Arc, pArc, true);
            int nResult = 0;

            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_CalcStationOffsetAlongArc(pPoint,
                                                                           pArc,
                                                                           ref _dStation,
                                                                           ref _dOffset,
                                                                           _dStaTolerance);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_CalcStationOffsetAlongArc(pPoint,
                                                                           pArc,
                                                                           ref _dStation,
                                                                           ref _dOffset,
                                                                           _dStaTolerance);
            }
            // Releases both input blocks before handing the native int back.
            Marshal.FreeHGlobal(pPoint);
            Marshal.FreeHGlobal(pArc);
            return (nResult);
        }

        //*********************************************************************
        // eplGeoE_SolveArcLenByRadiusAndDelta()
        //*********************************************************************
        public static double eplGeoE_SolveArcLenByRadiusAndDelta
        (
            double _Radius,
            double _DeltaAngle
        )
        {
            // No structures: radius and delta go by value, and the arc length comes back through
            // the ref local, which is then returned.
            double dReturnValue = 0.0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_SolveArcLenByRadiusAndDelta(_Radius,
                                                                   _DeltaAngle,
                                                                   ref dReturnValue);
            }
            else
            {
                Externalx64.eplDLLGeoE_SolveArcLenByRadiusAndDelta(_Radius,
                                                                   _DeltaAngle,
                                                                   ref dReturnValue);
            }
            return (dReturnValue);
        }

        //*********************************************************************
        // eplGeoE_ConstructOffsetArc()
        //*********************************************************************
        public static int eplGeoE_ConstructOffsetArc
        (
            Eps_Arc _OrigArc,
            double _dOffsetDist,
            int _nOffsetDir,
            ref Eps_Arc _OffsetArc
        )
        {
            // This first new Eps_Arc only sizes the output block. The value the caller finally
            // receives is the second one, built from the BaseArc read back below.
            _OffsetArc = new Eps_Arc();
            IntPtr pOrigArc = Marshal.AllocHGlobal(Marshal.SizeOf(_OrigArc));
            Marshal.StructureToPtr(_OrigArc, pOrigArc, true);
            // The output block is sized from Eps_Arc while the read-back uses BaseArc, so both
            // types have to marshal to the same layout for the read to line up.
            IntPtr pOffsetArc = Marshal.AllocHGlobal(Marshal.SizeOf(_OffsetArc));
            int nResult = 0;
            // _dOffsetDist and _nOffsetDir pass through unchanged; which value means which side is
            // decided by the native routine.
            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_ConstructOffsetArc(pOrigArc,
                                                                    _dOffsetDist,
                                                                    _nOffsetDir,
                                                                    pOffsetArc);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_ConstructOffsetArc(pOrigArc,
                                                                    _dOffsetDist,
                                                                    _nOffsetDir,
                                                                    pOffsetArc);
            }
            // The native result is first filled into a BaseArc instance, because the
            // PtrToStructure overload used here needs an existing object of the marshaled type.
            BaseArc offsetArc = new BaseArc();
            Marshal.PtrToStructure(pOffsetArc, offsetArc);
            // Wraps the filled BaseArc in an Eps_Arc through its converting constructor, replacing
            // the placeholder assigned at the top.
            _OffsetArc = new Eps_Arc(offsetArc);
            // The original-arc and output blocks are freed only after the conversion above has
            // copied everything out.
            Marshal.FreeHGlobal(pOrigArc);
            Marshal.FreeHGlobal(pOffsetArc);
            return (nResult);
        }

        //*********************************************************************
        // eplGeoE_ConstructOffsetLine()
        //*********************************************************************
        public static int eplGeoE_ConstructOffsetLine
        (
            Eps_Line _OrigLine,
            double _dOffsetDist,
            int _nOffsetDir,
            ref Eps_Line _OffsetLine
        )
        {
            // Line counterpart of eplGeoE_ConstructOffsetArc: the placeholder line sizes the
            // output block, the native routine writes the offset line, and a BaseLine read-back is
            // wrapped in a new Eps_Line.
            _OffsetLine = new Eps_Line();
            IntPtr pOrigLine = Marshal.AllocHGlobal(Marshal.SizeOf(_OrigLine));
            Marshal.StructureToPtr(_OrigLine, pOrigLine, true);
            IntPtr pOffsetLine = Marshal.AllocHGlobal(Marshal.SizeOf(_OffsetLine));

            int nResult = 0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_ConstructOffsetLine(pOrigLine,
                                                                     _dOffsetDist,
                                                                     _nOffsetDir,
                                                                     pOffsetLine);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_ConstructOffsetLine(pOrigLine,
                                                                     _dOffsetDist,
                                                                     _nOffsetDir,
                                                                     pOffsetLine);
            }
            // Reads the native line into a BaseLine first. Eps_Line is then built from it, so
            // Eps_Line's constructor decides how the fields carry over.
            BaseLine offsetLine = new BaseLine();
            Marshal.PtrToStructure(pOffsetLine, offsetLine);
            _OffsetLine = new Eps_Line(offsetLine);
            Marshal.FreeHGlobal(pOrigLine);
            Marshal.FreeHGlobal(pOffsetLine);
            return (nResult);
        }

        //*********************************************************************
        // eplGeoE_CalcMidPointBetweenTwoPoints()
        //*********************************************************************
        public static int eplGeoE_CalcMidPointBetweenTwoPoints
        (
            Eps_Point _FirstPoint,
            Eps_Point _SecondPoint,
            ref Eps_Point _MidPoint
        )
        {
            // Uses three blocks: two inputs filled from the points, and one uninitialized output
            // that the native routine fills with the midpoint.
            _MidPoint = new Eps_Point();
            IntPtr pFirstPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_FirstPoint));
            Marshal.StructureToPtr(_FirstPoint, pFirstPoint, true);
            IntPtr pSecondPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_SecondPoint));
            Marshal.StructureToPtr(_SecondPoint, pSecondPoint, true);
            IntPtr pMidPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_MidPoint));
            int nResult = 0;

            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_CalcMidPointBetweenTwoPoints(pFirstPoint,
                                                                              pSecondPoint,
                                                                              pMidPoint);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_CalcMidPointBetweenTwoPoints(pFirstPoint,
                                                                              pSecondPoint,
                                                                              pMidPoint);
            }
            // The midpoint is copied into the fresh _MidPoint before any block is freed, and the
            // native int is returned as the method result.
            Marshal.PtrToStructure(pMidPoint, _MidPoint);
            Marshal.FreeHGlobal(pFirstPoint);
            Marshal.FreeHGlobal(pSecondPoint);
            Marshal.FreeHGlobal(pMidPoint);
            return (nResult);
        }

        //*********************************************************************
        // eplGeoE_IntersectTwoDirs2D()
        //*********************************************************************
        public static int eplGeoE_IntersectTwoDirs2D
        (
            Eps_Point _FirstPnt,
            double _dFirstDir,
            Eps_Point _SecondPnt,
            double _dSecondDir,
            ref Eps_Point _InterPnt,
            double _dTolerance
        )
        {
            // Each input pairs a point with a direction, passed in the order first point, first
            // direction, second point, second direction. The intersection lands in the output
            // block.
            _InterPnt = new Eps_Point();
            IntPtr pFirstPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_FirstPnt));
            Marshal.StructureToPtr(_FirstPnt, pFirstPnt, true);
            IntPtr pSecondPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_SecondPnt));
            Marshal.StructureToPtr(_SecondPnt, pSecondPnt, true);
            IntPtr pInterPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_InterPnt));
            int nResult = 0;

            if (!ApplicationUtility.Is64BitInstall)
            {
                nResult = Externalx86.eplDLLGeoE_IntersectTwoDirs2D(pFirstPnt,
                                                                    _dFirstDir,
                                                                    pSecondPnt,
                                                                    _dSecondDir,
                                                                    pInterPnt,
                                                                    _dTolerance);
            }
            else
            {
                nResult = Externalx64.eplDLLGeoE_IntersectTwoDirs2D(pFirstPnt,
                                                                    _dFirstDir,
                                                                    pSecondPnt,
                                                                    _dSecondDir,
                                                                    pInterPnt,
                                                                    _dTolerance);
            }
            // Copies the intersection back whatever nResult holds. This method never inspects the
            // status, so callers decide from the return value whether _InterPnt holds a usable
            // point.
            Marshal.PtrToStructure(pInterPnt, _InterPnt);
            Marshal.FreeHGlobal(pFirstPnt);
            Marshal.FreeHGlobal(pSecondPnt);
            Marshal.FreeHGlobal(pInterPnt);
            return (nResult);
        }

        //*********************************************************************
        // eplGeoE_ArePntsDuplicates3D()
        //*********************************************************************
        public static bool eplGeoE_ArePntsDuplicates3D
        (
            Eps_Point _FirstCheckPnt,
            Eps_Point _SecondCheckPnt
        )
        {
            // 3D overload that uses the same 1e-5 default tolerance as the 2D version.
            return (eplGeoE_ArePntsDuplicates3D(_FirstCheckPnt,
                                                _SecondCheckPnt,
                                                1e-5));
        }

        /// <summary>
        /// Same marshal, call and free sequence as the 2D test, but bound to the native 3D
        /// comparison. No output block is needed, because the answer is the returned bool.
        /// </summary>
        public static bool eplGeoE_ArePntsDuplicates3D
        (
            Eps_Point _FirstCheckPnt,
            Eps_Point _SecondCheckPnt,
            double _dTolerance
        )
        {
            bool bTestBool = false;
            IntPtr pFirstCheckPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_FirstCheckPnt));
            Marshal.StructureToPtr(_FirstCheckPnt, pFirstCheckPnt, true);
            IntPtr pSecondCheckPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_SecondCheckPnt));
            Marshal.StructureToPtr(_SecondCheckPnt, pSecondCheckPnt, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                bTestBool = Externalx86.eplDLLGeoE_ArePntsDuplicates3D(pFirstCheckPnt,
                                                                       pSecondCheckPnt,
                                                                       _dTolerance);
            }
            else
            {
                bTestBool = Externalx64.eplDLLGeoE_ArePntsDuplicates3D(pFirstCheckPnt,
                                                                       pSecondCheckPnt,
                                                                       _dTolerance);
            }
            Marshal.FreeHGlobal(pFirstCheckPnt);
            Marshal.FreeHGlobal(pSecondCheckPnt);

            return (bTestBool);
        }

        //*********************************************************************
        // eplGeoE_CalcArcStructFromPCAndPTAndRP()
        //*********************************************************************
        public static void eplGeoE_CalcArcStructFromPCAndPTAndRP
        (
            Eps_Point _PntOfArc,
            Eps_Point _RadiusPoint,
            Eps_Point _PntOfTangency,
            int _nDirection,
            ref Eps_Arc _ArcStruct
        )
        {
            // Builds an arc from three points and a direction code. _PntOfArc, _RadiusPoint and
            // _PntOfTangency are copied into blocks in that order, which matches the parameter
            // order of the native import.
            _ArcStruct = new Eps_Arc();
            IntPtr pPntOfArc = Marshal.AllocHGlobal(Marshal.SizeOf(_PntOfArc));
            Marshal.StructureToPtr(_PntOfArc, pPntOfArc, true);
            IntPtr pRadiusPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_RadiusPoint));
            Marshal.StructureToPtr(_RadiusPoint, pRadiusPoint, true);
            IntPtr pPntOfTangency = Marshal.AllocHGlobal(Marshal.SizeOf(_PntOfTangency));
            Marshal.StructureToPtr(_PntOfTangency, pPntOfTangency, true);
            // The output block is sized from the placeholder Eps_Arc; the native routine writes
            // the arc structure into it.
            IntPtr pArcStruct = Marshal.AllocHGlobal(Marshal.SizeOf(_ArcStruct));

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcArcStructFromPCAndPTAndRP(pPntOfArc,
                                                                     pRadiusPoint,
                                                                     pPntOfTangency,
                                                                     _nDirection,
                                                                     pArcStruct);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcArcStructFromPCAndPTAndRP(pPntOfArc,
                                                                     pRadiusPoint,
                                                                     pPntOfTangency,
                                                                     _nDirection,
                                                                     pArcStruct);
            }
            // Fills a BaseArc from the native output and wraps it in a new Eps_Arc, replacing the
            // placeholder. This has to happen before pArcStruct is freed.
            BaseArc baseArcStruct = new BaseArc();
            Marshal.PtrToStructure(pArcStruct, baseArcStruct);
            _ArcStruct = new Eps_Arc(baseArcStruct);
            // All four blocks are freed; three were inputs, and the output has already been copied
            // into _ArcStruct.
            Marshal.FreeHGlobal(pPntOfArc);
            Marshal.FreeHGlobal(pRadiusPoint);
            Marshal.FreeHGlobal(pPntOfTangency);
            Marshal.FreeHGlobal(pArcStruct);
        }

        //*********************************************************************
        // eplGeoE_FindMinMaxOfArc()
        //*********************************************************************
        public static void eplGeoE_FindMinMaxOfArc
        (
            Eps_Arc _Arc,
            ref Eps_Point _MinPnt,
            ref Eps_Point _MaxPnt
        )
        {
            // Creates both result points first so they can size the two output blocks and receive
            // the native values. The caller's original objects are replaced, not changed.
            _MinPnt = new Eps_Point();
            _MaxPnt = new Eps_Point();
            IntPtr pArc = Marshal.AllocHGlobal(Marshal.SizeOf(_Arc));
            Marshal.StructureToPtr(_Arc, pArc, true);
            // Two uninitialized output blocks, one per extreme point; the arc is the only input.
            IntPtr pMinPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_MinPnt));
            IntPtr pMaxPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_MaxPnt));

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_FindMinMaxOfArc(pArc,
                                                       pMinPnt,
                                                       pMaxPnt);
            }
            else
            {
                Externalx64.eplDLLGeoE_FindMinMaxOfArc(pArc,
                                                       pMinPnt,
                                                       pMaxPnt);
            }
            // Reads both outputs before any free. The frees that follow may run in any order,
            // since the three blocks are independent.
            Marshal.PtrToStructure(pMinPnt, _MinPnt);
            Marshal.PtrToStructure(pMaxPnt, _MaxPnt);
            Marshal.FreeHGlobal(pArc);
            Marshal.FreeHGlobal(pMaxPnt);
            Marshal.FreeHGlobal(pMinPnt);
        }

        //*********************************************************************
        // eplGeoE_IsPointOnArc2D()
        //*********************************************************************
        public static bool eplGeoE_IsPointOnArc2D
        (
            Eps_Point _Point,
            Eps_Arc _Arc,
            double _dPointTolerance
        )
        {
            // Marshals the point and the arc, runs the native 2D on-arc test with the caller's
            // tolerance, frees both blocks and returns the bool. There is no overload that
            // supplies a default tolerance for this test.
            bool bReturnValue = false;
            IntPtr pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_Point));
            Marshal.StructureToPtr(_Point, pPoint, true);
            IntPtr pArc = Marshal.AllocHGlobal(Marshal.SizeOf(_Arc));
            Marshal.StructureToPtr(_Arc, pArc, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                bReturnValue = Externalx86.eplDLLGeoE_IsPointOnArc2D(pPoint,
                                                                     pArc,
                                                                     _dPointTolerance);
            }
            else
            {
                bReturnValue = Externalx64.eplDLLGeoE_IsPointOnArc2D(pPoint,
                                                                     pArc,
                                                                     _dPointTolerance);
            }
            Marshal.FreeHGlobal(pPoint);
            Marshal.FreeHGlobal(pArc);
            return (bReturnValue);
        }

        //*********************************************************************
        // eplGeoE_IsPointOnLine2D()
        //*********************************************************************
        public static bool eplGeoE_IsPointOnLine2D
        (
            Eps_Point _Point,
            Eps_Line _Line,
            double _dPointTolerance
        )
        {
            // Line version of the on-arc test with the same flow: two input blocks, one native
            // bool, and both blocks freed before returning.
            bool bReturnValue = false;
            IntPtr pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_Point));
            Marshal.StructureToPtr(_Point, pPoint, true);
            IntPtr pLine = Marshal.AllocHGlobal(Marshal.SizeOf(_Line));
            Marshal.StructureToPtr(_Line, pLine, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                bReturnValue = Externalx86.eplDLLGeoE_IsPointOnLine2D(pPoint,
                                                                      pLine,
                                                                      _dPointTolerance);
            }
            else
            {
                bReturnValue = Externalx64.eplDLLGeoE_IsPointOnLine2D(pPoint,
                                                                      pLine,
                                                                      _dPointTolerance);
            }
            Marshal.FreeHGlobal(pPoint);
            Marshal.FreeHGlobal(pLine);
            return (bReturnValue);
        }

        //*********************************************************************
        // eplGeoE_DoBoundingBoxesOverlap()
        //*********************************************************************
        public static bool eplGeoE_DoBoundingBoxesOverlap
        (
            Eps_Line _LineOne,
            Eps_Line _LineTwo,
            double _dPointTolerance
        )
        {
            // Passes two lines to the native bounding-box overlap test. The tolerance is forwarded
            // unchanged, and no output block is involved.
            bool bReturnValue = false;
            IntPtr pLineOne = Marshal.AllocHGlobal(Marshal.SizeOf(_LineOne));
            Marshal.StructureToPtr(_LineOne, pLineOne, true);
            IntPtr pLineTwo = Marshal.AllocHGlobal(Marshal.SizeOf(_LineTwo));
            Marshal.StructureToPtr(_LineTwo, pLineTwo, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                bReturnValue = Externalx86.eplDLLGeoE_DoBoundingBoxesOverlap(pLineOne,
                                                                             pLineTwo,
                                                                             _dPointTolerance);
            }
            else
            {
                bReturnValue = Externalx64.eplDLLGeoE_DoBoundingBoxesOverlap(pLineOne,
                                                                             pLineTwo,
                                                                             _dPointTolerance);
            }
            Marshal.FreeHGlobal(pLineOne);
            Marshal.FreeHGlobal(pLineTwo);
            return (bReturnValue);
        }

        //*********************************************************************
        // eplGeoE_CalcPlaneDistBtwnTwoPnts()
        //*********************************************************************
        public static double eplGeoE_CalcPlaneDistBtwnTwoPnts
        (
            double _dFirstPntRightLeft,
            double _dFirstPntUpDown,
            double _dSecondPntRightLeft,
            double _dSecondPntUpDown
        )
        {
            // Takes raw coordinates as four doubles instead of point structures, so nothing is
            // allocated. The distance comes back through the ref local and is returned.
            double dReturnValue = 0.0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcPlaneDistBtwnTwoPnts(_dFirstPntRightLeft,
                                                                _dFirstPntUpDown,
                                                                _dSecondPntRightLeft,
                                                                _dSecondPntUpDown,
                                                                ref dReturnValue);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcPlaneDistBtwnTwoPnts(_dFirstPntRightLeft,
                                                                _dFirstPntUpDown,
                                                                _dSecondPntRightLeft,
                                                                _dSecondPntUpDown,
                                                                ref dReturnValue);
            }
            return (dReturnValue);
        }

        //*********************************************************************
        // eplGeoE_MakeVector()
        //*********************************************************************
        public static void eplGeoE_MakeVector
        (
            Eps_Point _InitialPnt,
            Eps_Point _FinalPnt,
            ref Eps_Point _Vector
        )
        {
            // Marshals the initial and final points and lets the native routine write its vector
            // result into a point-shaped output block, which is then read into the fresh _Vector.
            _Vector = new Eps_Point();
            IntPtr pInitialPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_InitialPnt));
            Marshal.StructureToPtr(_InitialPnt, pInitialPnt, true);
            IntPtr pFinalPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_FinalPnt));
            Marshal.StructureToPtr(_FinalPnt, pFinalPnt, true);
            IntPtr pVector = Marshal.AllocHGlobal(Marshal.SizeOf(_Vector));

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_MakeVector(pInitialPnt,
                                                  pFinalPnt,
                                                  pVector);
            }
            else
            {
                Externalx64.eplDLLGeoE_MakeVector(pInitialPnt,
                                                  pFinalPnt,
                                                  pVector);
            }
            // The vector is copied out before the three blocks are freed; reversing the order
            // would read released memory.
            Marshal.PtrToStructure(pVector, _Vector);
            Marshal.FreeHGlobal(pInitialPnt);
            Marshal.FreeHGlobal(pFinalPnt);
            Marshal.FreeHGlobal(pVector);
        }

        //*********************************************************************
        // eplGeoE_CheckIfLineInsideLine()
        //*********************************************************************
        public static int eplGeoE_CheckIfLineInsideLine
        (
            Eps_Line _LineOne,
            Eps_Line _LineTwo,
            double _dPointTolerance
        )
        {
            // Returns the native int unchanged. The wrapper adds nothing beyond marshaling the two
            // lines and freeing them afterwards.
            int nReturnValue = 0;
            IntPtr pLineOne = Marshal.AllocHGlobal(Marshal.SizeOf(_LineOne));
            Marshal.StructureToPtr(_LineOne, pLineOne, true);
            IntPtr pLineTwo = Marshal.AllocHGlobal(Marshal.SizeOf(_LineTwo));
            Marshal.StructureToPtr(_LineTwo, pLineTwo, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                nReturnValue = Externalx86.eplDLLGeoE_CheckIfLineInsideLine(pLineOne,
                                                                            pLineTwo,
                                                                            _dPointTolerance);
            }
            else
            {
                nReturnValue = Externalx64.eplDLLGeoE_CheckIfLineInsideLine(pLineOne,
                                                                            pLineTwo,
                                                                            _dPointTolerance);
            }
            Marshal.FreeHGlobal(pLineOne);
            Marshal.FreeHGlobal(pLineTwo);
            return (nReturnValue);
        }

        //*********************************************************************
        // eplGeoE_SolveDeltaByChordLenAndRadius()
        //*********************************************************************
        public static int eplGeoE_SolveDeltaByChordLenAndRadius
        (
            double _dChordLength,
            double _dRadius,
            ref double _dDeltaAngle
        )
        {
            // Returns straight from each branch, so the native int is the method result. The delta
            // angle is written into the caller's _dDeltaAngle by ref.
            if (!ApplicationUtility.Is64BitInstall)
            {
                return (Externalx86.eplDLLGeoE_SolveDeltaByChordLenAndRadius(_dChordLength,
                                                                             _dRadius,
                                                                             ref _dDeltaAngle));
            }
            else
            {
                return (Externalx64.eplDLLGeoE_SolveDeltaByChordLenAndRadius(_dChordLength,
                                                                             _dRadius,
                                                                             ref _dDeltaAngle));
            }
        }

        //*********************************************************************
        // eplGeoE_SolveTanLenByRadiusAndDelta()
        //*********************************************************************
        public static double eplGeoE_SolveTanLenByRadiusAndDelta
        (
            double _dRadius,
            double _dDeltaAngle
        )
        {
            // Radius and delta go by value, and the tangent length comes back through the ref
            // local. 0.0 is returned if the native side leaves it untouched.
            double dReturnValue = 0.0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_SolveTanLenByRadiusAndDelta(_dRadius,
                                                                   _dDeltaAngle,
                                                                   ref dReturnValue);
            }
            else
            {
                Externalx64.eplDLLGeoE_SolveTanLenByRadiusAndDelta(_dRadius,
                                                                   _dDeltaAngle,
                                                                   ref dReturnValue);
            }
            return (dReturnValue);
        }

        //*********************************************************************
        // eplGeoE_CalcRadiusPointFromPCAndPIAndPT()
        //*********************************************************************
        public static void eplGeoE_CalcRadiusPointFromPCAndPIAndPT
        (
            Eps_Point _PntOfCurve,
            Eps_Point _PntOfInter,
            Eps_Point _PntOfTangency,
            ref Eps_Point _RadiusPoint
        )
        {
            // Copies _PntOfCurve, _PntOfInter and _PntOfTangency into three blocks in that order,
            // and lets the native routine write the radius point into a fourth block.
            _RadiusPoint = new Eps_Point();
            IntPtr pPntOfCurve = Marshal.AllocHGlobal(Marshal.SizeOf(_PntOfCurve));
            Marshal.StructureToPtr(_PntOfCurve, pPntOfCurve, true);
            IntPtr pPntOfInter = Marshal.AllocHGlobal(Marshal.SizeOf(_PntOfInter));
            Marshal.StructureToPtr(_PntOfInter, pPntOfInter, true);
            IntPtr pPntOfTangency = Marshal.AllocHGlobal(Marshal.SizeOf(_PntOfTangency));
            Marshal.StructureToPtr(_PntOfTangency, pPntOfTangency, true);
            IntPtr pRadiusPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_RadiusPoint));

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcRadiusPointFromPCAndPIAndPT(pPntOfCurve,
                                                                       pPntOfInter,
                                                                       pPntOfTangency,
                                                                       pRadiusPoint);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcRadiusPointFromPCAndPIAndPT(pPntOfCurve,
                                                                       pPntOfInter,
                                                                       pPntOfTangency,
                                                                       pRadiusPoint);
            }
            // Reads the radius point, the only output, before the four blocks are freed.
            Marshal.PtrToStructure(pRadiusPoint, _RadiusPoint);

            Marshal.FreeHGlobal(pPntOfCurve);
            Marshal.FreeHGlobal(pPntOfInter);
            Marshal.FreeHGlobal(pPntOfTangency);
            Marshal.FreeHGlobal(pRadiusPoint);
        }

        //*********************************************************************
        // eplGeoE_RotatePoint()
        //*********************************************************************
        public static void eplGeoE_RotatePoint
        (
            ref Eps_Point _Point,
            Eps_Point _ReferencePoint,
            double _dRotation
        )
        {
            // Rotates the caller's point in place. The reference point is input only, while the
            // point's block serves as both input and output.
            IntPtr pReferencePoint = Marshal.AllocHGlobal(Marshal.SizeOf(_ReferencePoint));
            Marshal.StructureToPtr(_ReferencePoint, pReferencePoint, true);
            // The point is written into its block before the call, so the native routine starts
            // from the caller's current coordinates.
            IntPtr pPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_Point));
            Marshal.StructureToPtr(_Point, pPoint, false);
            if (!ApplicationUtility.Is64BitInstall)
            {
                // _dRotation goes into the parameter the import names _dDirection, passed by value
                // unchanged.
                Externalx86.eplDLLGeoE_RotatePoint(pPoint,
                                                   pReferencePoint,
                                                   _dRotation);
            }
            else
            {
                Externalx64.eplDLLGeoE_RotatePoint(pPoint,
                                                   pReferencePoint,
                                                   _dRotation);
            }
            // Copies the rotated values back into the very object _Point refers to, so any other
            // reference to that object also sees the new coordinates. Unlike the other
            // point-returning wrappers, no new instance is created.
            Marshal.PtrToStructure(pPoint, _Point);
            Marshal.FreeHGlobal(pReferencePoint);
            Marshal.FreeHGlobal(pPoint);
        }

        //*********************************************************************
        // eplGeoE_CalcPolarToXYZ()
        //*********************************************************************
        public static void eplGeoE_CalcPolarToXYZ
        (
            Eps_Point _StartPnt,
            double _dHorzPolarDirection,
            double _dVertPolarDirection,
            double _dPolarSlopeDistance,
            ref Eps_Point _NewPnt
        )
        {
            // 3D counterpart of eplGeoE_CalcPolarToXY. Horizontal direction, vertical direction
            // and slope distance pass by value, and the native routine writes the new point into
            // the output block.
            _NewPnt = new Eps_Point();
            IntPtr pStartPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_StartPnt));
            Marshal.StructureToPtr(_StartPnt, pStartPnt, true);
            IntPtr pNewPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_NewPnt));

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcPolarToXYZ(pStartPnt,
                                                      _dHorzPolarDirection,
                                                      _dVertPolarDirection,
                                                      _dPolarSlopeDistance,
                                                      pNewPnt);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcPolarToXYZ(pStartPnt,
                                                      _dHorzPolarDirection,
                                                      _dVertPolarDirection,
                                                      _dPolarSlopeDistance,
                                                      pNewPnt);
            }
            // The new point is filled in place before either block is released.
            Marshal.PtrToStructure(pNewPnt, _NewPnt);
            Marshal.FreeHGlobal(pStartPnt);
            Marshal.FreeHGlobal(pNewPnt);
        }

        //*********************************************************************
        // eplGeoE_CalcXYZToPolar()
        //*********************************************************************
        public static void eplGeoE_CalcXYZToPolar
        (
            Eps_Point _StartPnt,
            Eps_Point _EndPnt,
            ref double _dHorzPolarDirection,
            ref double _dVertPolarDirection,
            ref double _dPolarSlopeDistance
        )
        {
            // Two points go in as blocks, and the three polar values come back through the
            // caller's ref doubles, so no output block is needed.
            IntPtr pStartPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_StartPnt));
            Marshal.StructureToPtr(_StartPnt, pStartPnt, true);
            IntPtr pEndPnt = Marshal.AllocHGlobal(Marshal.SizeOf(_EndPnt));
            Marshal.StructureToPtr(_EndPnt, pEndPnt, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcXYZToPolar(pStartPnt,
                                                      pEndPnt,
                                                      ref _dHorzPolarDirection,
                                                      ref _dVertPolarDirection,
                                                      ref _dPolarSlopeDistance);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcXYZToPolar(pStartPnt,
                                                      pEndPnt,
                                                      ref _dHorzPolarDirection,
                                                      ref _dVertPolarDirection,
                                                      ref _dPolarSlopeDistance);
            }
            Marshal.FreeHGlobal(pStartPnt);
            Marshal.FreeHGlobal(pEndPnt);
        }
        #endregion

        #region Filepath Engine
        //*********************************************************************
        // eplFilP_SetRegAppProgramKey()
        //*********************************************************************
        public static void eplFilP_SetRegAppProgramKey
        (
            string _strKey
        )
        {
            // The key string is marshaled according to the import's CharSet.Auto setting. Nothing
            // is returned and no buffer is allocated here.
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLFilP_SetRegAppProgramKey(_strKey);
            }
            else
            {
                Externalx64.eplDLLFilP_SetRegAppProgramKey(_strKey);
            }
        }

        //*********************************************************************
        // eplFilP_GetSupportPath()
        //*********************************************************************
        public static int eplFilP_GetSupportPath
        (
            string _strFileName,
            ref string _strSupportPath
        )
        {
            // Preallocates a StringBuilder with m_nMaxStringBuilderSize capacity. The marshaler
            // passes its buffer to native code, which writes the path into it in place.
            System.Text.StringBuilder strSupportPath = new System.Text.StringBuilder(EPSharedExternal.m_nMaxStringBuilderSize);
            // Receives the native int; the path itself is delivered separately through the
            // builder.
            int nStatus = 0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                nStatus = Externalx86.eplDLLFilP_GetSupportPath(_strFileName,
                                                                strSupportPath);
            }
            else
            {
                nStatus = Externalx64.eplDLLFilP_GetSupportPath(_strFileName,
                                                                strSupportPath);
            }
            // Converts the buffer to a string for the ref parameter. This runs after the call
            // whatever nStatus holds, so _strSupportPath is always replaced, and a buffer the
            // native side never wrote gives an empty string.
            _strSupportPath = strSupportPath.ToString();
            return (nStatus);
        }
        #endregion

        #region eplGeoE_CalcTangentInDirOfArc
        //*********************************************************************
        // eplGeoE_CalcTangentInDirOfArc()
        //*********************************************************************
        public static void eplGeoE_CalcTangentInDirOfArc
        (
            Eps_Arc _Arc,
            ref double _dTangentInDir
        )
        {
            // Copies the arc out and lets native code write the incoming tangent direction into
            // _dTangentInDir; the arc block is the only allocation.
            IntPtr pArc = Marshal.AllocHGlobal(Marshal.SizeOf(_Arc));
            Marshal.StructureToPtr(_Arc, pArc, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcTangentInDirOfArc(pArc,
                                                             ref _dTangentInDir);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcTangentInDirOfArc(pArc,
                                                             ref _dTangentInDir);
            }
            Marshal.FreeHGlobal(pArc);
        }
        #endregion

        #region eplGeoE_CalcTangentOutDirOfArc
        //*********************************************************************
        // eplGeoE_CalcTangentOutDirOfArc()
        //*********************************************************************
        public static void eplGeoE_CalcTangentOutDirOfArc
        (
            Eps_Arc _Arc,
            ref double _dTangentOutDir
        )
        {
            // Same flow as the tangent-in wrapper above, but calling the tangent-out entry point;
            // the result goes to _dTangentOutDir.
            IntPtr pArc = Marshal.AllocHGlobal(Marshal.SizeOf(_Arc));
            Marshal.StructureToPtr(_Arc, pArc, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcTangentOutDirOfArc(pArc,
                                                              ref _dTangentOutDir);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcTangentOutDirOfArc(pArc,
                                                              ref _dTangentOutDir);
            }
            Marshal.FreeHGlobal(pArc);
        }
        #endregion

        #region eplGeoE_CalcArcChordArea
        //*********************************************************************
        // eplGeoE_CalcArcChordArea()
        //*********************************************************************
        public static void eplGeoE_CalcArcChordArea
        (
            Eps_Arc _Arc,
            ref double _dChordArea
        )
        {
            // Copies the arc out and receives the chord area through the caller's ref double;
            // nothing is read back from unmanaged memory.
            IntPtr pArc = Marshal.AllocHGlobal(Marshal.SizeOf(_Arc));
            Marshal.StructureToPtr(_Arc, pArc, true);

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLGeoE_CalcArcChordArea(pArc,
                                                        ref _dChordArea);
            }
            else
            {
                Externalx64.eplDLLGeoE_CalcArcChordArea(pArc,
                                                        ref _dChordArea);
            }
            Marshal.FreeHGlobal(pArc);
        }
        #endregion

        #region eplGeoE_IsLegListInsideLegList
        //*********************************************************************
        // eplGeoE_IsLegListInsideLegList()
        //*********************************************************************
        public static bool eplGeoE_IsLegListInsideLegList
        (
            Eps_Line[] _aTestLines,
            int _nTestLineCount,
            Eps_Arc[] _aTestArcs,
            int _nTestArcCount,
            int[] _aTestLegOrder,
            Eps_Line[] _aLines,
            int _nLineCount,
            Eps_Arc[] _aArcs,
            int _nArcCount,
            int[] _aLegOrder,
            double _dTolerance
        )
        {
            // Packs two leg lists, each a line array, an arc array and an int leg-order array,
            // into six unmanaged arrays with elements laid end to end. It passes them with their
            // counts and the tolerance to the native test, then destroys and frees all six before
            // returning the native bool. Count parameters, not array lengths, drive every loop, so
            // each array must hold at least its count, and each leg-order array at least its
            // list's line count plus arc count.
            int nStructureSize = 0;
            // Scratch value for pointer arithmetic. Each step reads the current address as a
            // 64-bit integer, adds one element size and builds a new IntPtr, which works the same
            // way in 32-bit and 64-bit processes.
            long nOffset;
            // The base pointer keeps the start of the block for the native call and the final
            // free, while the work pointer moves forward as elements are written.
            IntPtr ptrTestLines = IntPtr.Zero, ptrWorkTestLines = IntPtr.Zero;
            // A null array skips allocation and leaves IntPtr.Zero, which the native routine
            // receives as a null pointer for that list.
            if (_aTestLines != null)
            {
                // Reserves twice the count: with _nTestLineCount = 3 the block holds 6 BaseLine
                // slots, and the loop below fills only the first 3.
                nStructureSize = _nTestLineCount * 2;
                // The element size is Marshal.SizeOf(typeof(BaseLine)), and the same size is used
                // as the stride below, so element k starts at base + k × size.
                ptrTestLines = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(BaseLine)));
                ptrWorkTestLines = ptrTestLines;
                for (int l_nIndex = 0; l_nIndex < _nTestLineCount; l_nIndex++)
                {
                    // Writes element l_nIndex at the work pointer. The stride is BaseLine's size,
                    // so each element of _aTestLines must marshal to exactly that size for the
                    // elements to sit back to back.
                    Marshal.StructureToPtr(_aTestLines[l_nIndex], ptrWorkTestLines, true);
                    nOffset = ptrWorkTestLines.ToInt64();
                    // Advances by one BaseLine: for a size of S bytes, elements land at base,
                    // base+S, base+2S and so on.
                    ptrWorkTestLines = new IntPtr(nOffset + Marshal.SizeOf(typeof(BaseLine)));
                }
            }

            IntPtr ptrTestArcs = IntPtr.Zero, ptrWorkTestArcs = IntPtr.Zero;
            if (_aTestArcs != null)
            {
                // The arc block follows the same rule: twice _nTestArcCount slots of BaseArc size,
                // with only _nTestArcCount written.
                nStructureSize = _nTestArcCount * 2;
                ptrTestArcs = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(BaseArc)));
                ptrWorkTestArcs = ptrTestArcs;
                for (int l_nIndex = 0; l_nIndex < _nTestArcCount; l_nIndex++)
                {
                    // The stride is BaseArc's marshaled size, so arc k sits at base + k ×
                    // SizeOf(BaseArc).
                    Marshal.StructureToPtr(_aTestArcs[l_nIndex], ptrWorkTestArcs, true);
                    nOffset = ptrWorkTestArcs.ToInt64();
                    ptrWorkTestArcs = new IntPtr(nOffset + Marshal.SizeOf(typeof(BaseArc)));
                }
            }

            IntPtr ptrTestLegOrder = IntPtr.Zero, ptrWorkTestLegOrder = IntPtr.Zero;
            if (_aTestLegOrder != null)
            {
                // The leg-order array holds one int per leg, so its count is lines plus arcs. For
                // example, 3 lines and 2 arcs give 5 entries, written into a block of 10 ints (40
                // bytes).
                nStructureSize = (_nTestLineCount + _nTestArcCount) * 2;
                ptrTestLegOrder = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Int32)));
                ptrWorkTestLegOrder = ptrTestLegOrder;
                for (int l_nIndex = 0; l_nIndex < (_nTestLineCount + _nTestArcCount); l_nIndex++)
                {
                    // StructureToPtr boxes each int and writes its 4 bytes at the work pointer;
                    // sizing by Int32 makes the stride 4.
                    Marshal.StructureToPtr(_aTestLegOrder[l_nIndex], ptrWorkTestLegOrder, true);
                    nOffset = ptrWorkTestLegOrder.ToInt64();
                    ptrWorkTestLegOrder = new IntPtr(nOffset + Marshal.SizeOf(typeof(Int32)));
                }
            }

            // The second list is packed exactly like the test list, using _nLineCount, _nArcCount
            // and their sum.
            IntPtr ptrLines = IntPtr.Zero, ptrWorkLines = IntPtr.Zero;
            if (_aLines != null)
            {
                // Twice _nLineCount BaseLine slots are reserved; for example, 5 lines reserve 10
                // slots and fill 5.
                nStructureSize = _nLineCount * 2;
                ptrLines = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(BaseLine)));
                ptrWorkLines = ptrLines;
                for (int l_nIndex = 0; l_nIndex < _nLineCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aLines[l_nIndex], ptrWorkLines, true);
                    nOffset = ptrWorkLines.ToInt64();
                    ptrWorkLines = new IntPtr(nOffset + Marshal.SizeOf(typeof(BaseLine)));
                }
            }

            IntPtr ptrArcs = IntPtr.Zero, ptrWorkArcs = IntPtr.Zero;
            if (_aArcs != null)
            {
                // Arc block for the second list, sized and strided by BaseArc like the test arcs.
                nStructureSize = _nArcCount * 2;
                ptrArcs = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(BaseArc)));
                ptrWorkArcs = ptrArcs;
                for (int l_nIndex = 0; l_nIndex < _nArcCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aArcs[l_nIndex], ptrWorkArcs, true);
                    nOffset = ptrWorkArcs.ToInt64();
                    ptrWorkArcs = new IntPtr(nOffset + Marshal.SizeOf(typeof(BaseArc)));
                }
            }

            IntPtr ptrLegOrder = IntPtr.Zero, ptrWorkLegOrder = IntPtr.Zero;
            if (_aLegOrder != null)
            {
                // The leg-order length is _nLineCount + _nArcCount, and the loop reads that many
                // ints from _aLegOrder.
                nStructureSize = (_nLineCount + _nArcCount) * 2;
                ptrLegOrder = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Int32)));
                ptrWorkLegOrder = ptrLegOrder;
                for (int l_nIndex = 0; l_nIndex < (_nLineCount + _nArcCount); l_nIndex++)
                {
                    Marshal.StructureToPtr(_aLegOrder[l_nIndex], ptrWorkLegOrder, true);
                    nOffset = ptrWorkLegOrder.ToInt64();
                    ptrWorkLegOrder = new IntPtr(nOffset + Marshal.SizeOf(typeof(Int32)));
                }
            }
            // Placeholder overwritten by whichever import runs.
            bool bTestBool = false;

            // Passes base pointers, never work pointers, so the native side sees each array from
            // its first element. The counts travel alongside, telling it how many elements each
            // array holds.
            if (!ApplicationUtility.Is64BitInstall)
            {
                bTestBool = Externalx86.eplDLLGeoE_IsLegListInsideLegList(ptrTestLines,
                                                                          _nTestLineCount,
                                                                          ptrTestArcs,
                                                                          _nTestArcCount,
                                                                          ptrTestLegOrder,
                                                                          ptrLines,
                                                                          _nLineCount,
                                                                          ptrArcs,
                                                                          _nArcCount,
                                                                          ptrLegOrder,
                                                                          _dTolerance);
            }
            else
            {
                bTestBool = Externalx64.eplDLLGeoE_IsLegListInsideLegList(ptrTestLines,
                                                                          _nTestLineCount,
                                                                          ptrTestArcs,
                                                                          _nTestArcCount,
                                                                          ptrTestLegOrder,
                                                                          ptrLines,
                                                                          _nLineCount,
                                                                          ptrArcs,
                                                                          _nArcCount,
                                                                          ptrLegOrder,
                                                                          _dTolerance);
            }
            // Cleanup walks each array again from its base, with the same stride and count used
            // when packing. It calls DestroyStructure on every written element before freeing the
            // block once.
            ptrWorkTestLines = ptrTestLines;
            for (int l_nIndex = 0; l_nIndex < _nTestLineCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkTestLines, typeof(BaseLine));
                nOffset = ptrWorkTestLines.ToInt64();
                ptrWorkTestLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            // FreeHGlobal runs only for blocks that were allocated, so a null input array leaves
            // nothing to free.
            if (ptrTestLines != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrTestLines);
            }

            // Arc cleanup uses BaseArc as both the destroy type and the stride, mirroring how the
            // test arcs were written.
            ptrWorkTestArcs = ptrTestArcs;
            for (int l_nIndex = 0; l_nIndex < _nTestArcCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkTestArcs, typeof(BaseArc));
                nOffset = ptrWorkTestArcs.ToInt64();
                ptrWorkTestArcs = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseArc)));
            }
            if (ptrTestArcs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrTestArcs);
            }

            // The test leg-order walk runs over line count plus arc count entries, the same number
            // that was packed.
            ptrWorkTestLegOrder = ptrTestLegOrder;
            for (int l_nIndex = 0; l_nIndex < (_nTestLineCount + _nTestArcCount); l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkTestLegOrder, typeof(Int32));
                nOffset = ptrWorkTestLegOrder.ToInt64();
                ptrWorkTestLegOrder = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Int32)));
            }
            if (ptrTestLegOrder != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrTestLegOrder);
            }

            // The second list's lines are released the same way as the test lines.
            ptrWorkLines = ptrLines;
            for (int l_nIndex = 0; l_nIndex < _nLineCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkLines, typeof(BaseLine));
                nOffset = ptrWorkLines.ToInt64();
                ptrWorkLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrLines != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrLines);
            }

            // The second list's arcs are destroyed element by element, then the block is freed.
            ptrWorkArcs = ptrArcs;
            for (int l_nIndex = 0; l_nIndex < _nArcCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkArcs, typeof(BaseArc));
                nOffset = ptrWorkArcs.ToInt64();
                ptrWorkArcs = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseArc)));
            }
            if (ptrArcs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrArcs);
            }

            // The last cleanup pass covers the second leg-order array, again over line count plus
            // arc count entries.
            ptrWorkLegOrder = ptrLegOrder;
            for (int l_nIndex = 0; l_nIndex < (_nLineCount + _nArcCount); l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkLegOrder, typeof(Int32));
                nOffset = ptrWorkLegOrder.ToInt64();
                ptrWorkLegOrder = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Int32)));
            }
            if (ptrLegOrder != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrLegOrder);
            }
            // The native bool is returned after all six blocks have been released.
            return (bTestBool);
        }
        #endregion

        #region Calculation Engine
        //*********************************************************************
        // eplCalE_fmod()
        //*********************************************************************
        public static double eplCalE_fmod
        (
            double _dFirstOperand,
            double _dSecondOperand
        )
        {
            // Supplies the 1e-5 default tolerance and passes both operands on in their original
            // order.
            return (eplCalE_fmod(_dFirstOperand,
                                 _dSecondOperand,
                                 1e-5));
        }

        /// <summary>
        /// Sends two operands and a tolerance to the native modulo routine. The result comes back
        /// through the ref local, which starts at 0.0.
        /// </summary>
        public static double eplCalE_fmod
        (
            double _dFirstOperand,
            double _dSecondOperand,
            double _dTolerance
        )
        {
            double dReturnValue = 0.0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLCalE_fmod(_dFirstOperand,
                                            _dSecondOperand,
                                            _dTolerance,
                                            ref dReturnValue);
            }
            else
            {
                Externalx64.eplDLLCalE_fmod(_dFirstOperand,
                                            _dSecondOperand,
                                            _dTolerance,
                                            ref dReturnValue);
            }
            return (dReturnValue);
        }

        //*********************************************************************
        // eplCalE_RoundValue()
        //*********************************************************************
        public static double eplCalE_RoundValue
        (
            double _dValue,
            int _nPrecision
        )
        {
            // _nPrecision passes through as an int; the meaning of the precision and the rounding
            // rule are decided natively.
            double dReturnValue = 0.0;
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLCalE_RoundValue(_dValue,
                                                  _nPrecision,
                                                  ref dReturnValue);
            }
            else
            {
                Externalx64.eplDLLCalE_RoundValue(_dValue,
                                                  _nPrecision,
                                                  ref dReturnValue);
            }
            return (dReturnValue);
        }
        #endregion

        #region eplCalE_CalcComponentKOfCrossProduct
        //*********************************************************************
        // eplCalE_CalcComponentKOfCrossProduct()
        //*********************************************************************
        public static double eplCalE_CalcComponentKOfCrossProduct
        (
            Eps_Point _FirstPoint,
            Eps_Point _SecondPoint
        )
        {
            // Copies both points out and receives the K component of their cross product through
            // the ref local. Both blocks are freed before that value is returned.
            IntPtr pFirstPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_FirstPoint));
            Marshal.StructureToPtr(_FirstPoint, pFirstPoint, true);
            IntPtr pSecondPoint = Marshal.AllocHGlobal(Marshal.SizeOf(_SecondPoint));
            Marshal.StructureToPtr(_SecondPoint, pSecondPoint, true);
            double dReturnValue = 0.0;

            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLLCalE_CalcComponentKOfCrossProduct(pFirstPoint,
                                                                    pSecondPoint,
                                                                    ref dReturnValue);
            }
            else
            {
                Externalx64.eplDLLCalE_CalcComponentKOfCrossProduct(pFirstPoint,
                                                                    pSecondPoint,
                                                                    ref dReturnValue);
            }
            Marshal.FreeHGlobal(pFirstPoint);
            Marshal.FreeHGlobal(pSecondPoint);
            return (dReturnValue);
        }
        #endregion

        #region EPL DLL
        /// <summary>
        /// Casts the RevitVersion enum to int before passing it, so the numeric values of that enum
        /// are what the native side receives. Renumbering the enum members changes what is sent.
        /// </summary>
        public static void epl_SetRevitVersion(RevitVersion _RevitVersion)
        {
            if (!ApplicationUtility.Is64BitInstall)
            {
                Externalx86.eplDLL_SetRevitVersion((int)_RevitVersion);
            }
            else
            {
                Externalx64.eplDLL_SetRevitVersion((int)_RevitVersion);
            }
        }

        public static void epl_UnloadHelper(bool _bIs64BitInstall)
        {
        }
        #endregion

        #region EPL DLL CuRvES
        /// <summary>
        /// Packs lines, arcs, leg order and topo points into unmanaged arrays and calls the native
        /// topo routine with the file name, intervals, cut and fill slopes and side flag. It
        /// rebuilds the catch lines and feature lines from the pointers and counts the native call
        /// returns, then destroys and frees the input arrays. Both output arrays are replaced with
        /// new arrays whose lengths equal the counts the native code wrote, so any arrays passed in
        /// are not used.
        /// </summary>
        public static void CreateCatchLinesAndFeatureLinesFromTopo
        (
            string _strFileName,
            Eps_Line[] _aLines,
            int _nLineCount,
            Eps_Arc[] _aArcs,
            int _nArcCount,
            int[] _aLegOrder,
            Eps_Point[] _aPnts,
            int _nPointCount,
            double _dLinearInterval,
            double _dRadialInterval,
            double _dArcPointInterval,
            double _dCutSlope,
            double _dFillSlope,
            bool _bProjectLeft,
            ref Eps_Line[] _aCatchLines,
            ref int _nNumCatchLines,
            ref Eps_Line[] _aFeatureLines,
            ref int _nNumFeatureLines
        )
        {
            // The size variable is reused for each allocation, and each block reserves twice its
            // element count; for example, 4 lines reserve 8 BaseLine slots.
            int nStructureSize = 0;
            long nOffset;
            // A null input stays at IntPtr.Zero and is passed to native code as a null pointer.
            IntPtr ptrLines = IntPtr.Zero, ptrWorkLines = IntPtr.Zero;
            if (_aLines != null)
            {
                nStructureSize = _nLineCount * 2;
                ptrLines = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(BaseLine)));
                ptrWorkLines = ptrLines;
                for (int l_nIndex = 0; l_nIndex < _nLineCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aLines[l_nIndex], ptrWorkLines, true);
                    nOffset = ptrWorkLines.ToInt64();
                    ptrWorkLines = new IntPtr(nOffset + Marshal.SizeOf(typeof(BaseLine)));
                }
            }

            IntPtr ptrArcs = IntPtr.Zero, ptrWorkArcs = IntPtr.Zero;
            if (_aArcs != null)
            {
                // Arcs are packed back to back with BaseArc's marshaled size as the stride.
                nStructureSize = _nArcCount * 2;
                ptrArcs = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(BaseArc)));
                ptrWorkArcs = ptrArcs;
                for (int l_nIndex = 0; l_nIndex < _nArcCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aArcs[l_nIndex], ptrWorkArcs, true);
                    nOffset = ptrWorkArcs.ToInt64();
                    ptrWorkArcs = new IntPtr(nOffset + Marshal.SizeOf(typeof(BaseArc)));
                }
            }

            IntPtr ptrLegOrder = IntPtr.Zero, ptrWorkLegOrder = IntPtr.Zero;
            if (_aLegOrder != null)
            {
                // The leg-order length is the line count plus the arc count, and the loop reads
                // that many ints from _aLegOrder.
                nStructureSize = (_nLineCount + _nArcCount) * 2;
                ptrLegOrder = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Int32)));
                ptrWorkLegOrder = ptrLegOrder;
                for (int l_nIndex = 0; l_nIndex < (_nLineCount + _nArcCount); l_nIndex++)
                {
                    Marshal.StructureToPtr(_aLegOrder[l_nIndex], ptrWorkLegOrder, true);
                    nOffset = ptrWorkLegOrder.ToInt64();
                    ptrWorkLegOrder = new IntPtr(nOffset + Marshal.SizeOf(typeof(Int32)));
                }
            }

            // Points use Eps_Point itself for both sizing and stride, unlike lines and arcs, which
            // are sized by BaseLine and BaseArc.
            IntPtr pPoints = IntPtr.Zero, ptrWorkPoints = IntPtr.Zero;
            if (_aPnts != null)
            {
                nStructureSize = _nPointCount * 2;
                pPoints = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Eps_Point)));
                ptrWorkPoints = pPoints;
                for (int l_nIndex = 0; l_nIndex < _nPointCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aPnts[l_nIndex], ptrWorkPoints, true);
                    nOffset = ptrWorkPoints.ToInt64();
                    ptrWorkPoints = new IntPtr(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
                }
            }

            // The output pointers start at IntPtr.Zero and are passed by ref, so the native call
            // sets each one to memory it provides; the managed side never allocates these blocks.
            IntPtr ptrCatchLines = IntPtr.Zero;
            IntPtr ptrWorkCatchLines = IntPtr.Zero;
            IntPtr ptrFeatureLines = IntPtr.Zero;
            IntPtr ptrWorkFeatureLines = IntPtr.Zero;

            //epl DLL
            if (!ApplicationUtility.Is64BitInstall)
            {
                // The argument list is positional and must match the import exactly. The file name
                // is marshaled as Unicode per the import's CharSet, and the two counts are written
                // back into the caller's ref ints.
                Externalx86.epl_CreateCatchLinesAndFeatureLinesFromTopo
                (
                    _strFileName,
                    ptrLines,
                    _nLineCount,
                    ptrArcs,
                    _nArcCount,
                    ptrLegOrder,
                    pPoints,
                    _nPointCount,
                    _dLinearInterval,
                    _dRadialInterval,
                    _dArcPointInterval,
                    _dCutSlope,
                    _dFillSlope,
                    _bProjectLeft,
                    ref ptrCatchLines,
                    ref _nNumCatchLines,
                    ref ptrFeatureLines,
                    ref _nNumFeatureLines
                );
            }
            else
            {
                Externalx64.epl_CreateCatchLinesAndFeatureLinesFromTopo
                (
                    _strFileName,
                    ptrLines,
                    _nLineCount,
                    ptrArcs,
                    _nArcCount,
                    ptrLegOrder,
                    pPoints,
                    _nPointCount,
                    _dLinearInterval,
                    _dRadialInterval,
                    _dArcPointInterval,
                    _dCutSlope,
                    _dFillSlope,
                    _bProjectLeft,
                    ref ptrCatchLines,
                    ref _nNumCatchLines,
                    ref ptrFeatureLines,
                    ref _nNumFeatureLines
                );
            }

            // Allocate memory for the catch lines and feature lines
            _aCatchLines = new Eps_Line[_nNumCatchLines];
            // Walks the native catch-line array from its start, using BaseLine's size as the
            // stride and the native _nNumCatchLines as the element count. A count of 0 gives an
            // empty array and no reads.
            ptrWorkCatchLines = ptrCatchLines;
            for (int l_nIndex = 0; l_nIndex < _nNumCatchLines; l_nIndex++)
            {
                // Each element is read into a new BaseLine object and wrapped in a new Eps_Line,
                // so the managed result holds no reference to native memory.
                _aCatchLines[l_nIndex] = new Eps_Line((BaseLine)Marshal.PtrToStructure(ptrWorkCatchLines,
                                                                                       typeof(BaseLine)));
                // DestroyStructure releases memory referenced by fields of the marshaled BaseLine
                // at that address; it does not free the array block itself.
                Marshal.DestroyStructure(ptrWorkCatchLines,
                                         typeof(BaseLine));
                nOffset = ptrWorkCatchLines.ToInt64();
                ptrWorkCatchLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrCatchLines != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrCatchLines,
                                         typeof(BaseLine));
            }

            // Feature lines are unpacked the same way, with their own pointer and count.
            _aFeatureLines = new Eps_Line[_nNumFeatureLines];
            ptrWorkFeatureLines = ptrFeatureLines;
            for (int l_nIndex = 0; l_nIndex < _nNumFeatureLines; l_nIndex++)
            {
                _aFeatureLines[l_nIndex] = new Eps_Line((BaseLine)Marshal.PtrToStructure(ptrWorkFeatureLines,
                                                                                         typeof(BaseLine)));
                Marshal.DestroyStructure(ptrWorkFeatureLines,
                                         typeof(BaseLine));
                nOffset = ptrWorkFeatureLines.ToInt64();
                ptrWorkFeatureLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrFeatureLines != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrFeatureLines,
                                         typeof(BaseLine));
            }

            // Releases the input blocks this method allocated: each written element is destroyed,
            // then the base pointer is freed if a block was allocated.
            ptrWorkLines = ptrLines;
            for (int l_nIndex = 0; l_nIndex < _nLineCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkLines, typeof(BaseLine));
                nOffset = ptrWorkLines.ToInt64();
                ptrWorkLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrLines != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrLines);
            }

            // The arc input is cleaned over _nArcCount elements with BaseArc stride.
            ptrWorkArcs = ptrArcs;
            for (int l_nIndex = 0; l_nIndex < _nArcCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkArcs, typeof(BaseArc));
                nOffset = ptrWorkArcs.ToInt64();
                ptrWorkArcs = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseArc)));
            }
            if (ptrArcs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrArcs);
            }

            // The leg-order cleanup covers line count plus arc count ints, the same span that was
            // packed.
            ptrWorkLegOrder = ptrLegOrder;
            for (int l_nIndex = 0; l_nIndex < (_nLineCount + _nArcCount); l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkLegOrder, typeof(Int32));
                nOffset = ptrWorkLegOrder.ToInt64();
                ptrWorkLegOrder = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Int32)));
            }
            if (ptrLegOrder != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrLegOrder);
            }

            // The point block is cleaned with Eps_Point as the type, matching how it was packed.
            ptrWorkPoints = pPoints;
            for (int l_nIndex = 0; l_nIndex < _nPointCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkPoints, typeof(Eps_Point));
                nOffset = ptrWorkPoints.ToInt64();
                ptrWorkPoints = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
            }
            if (pPoints != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pPoints);
            }
        }

        /// <summary>
        /// Uses the same packing and unpacking scheme as CreateCatchLinesAndFeatureLinesFromTopo
        /// with a wider parameter set: offsets, boulevard width, slopes, an inner-slope code,
        /// subgrade and edge elevation adjustments, and crown and project-to-topo flags. It
        /// receives five native arrays (cut/fill points, left and right catch lines, left and right
        /// cut/fill lines), each rebuilt into a new managed array sized by its native count.
        /// </summary>
        public static void CreateCutAndFillFromTopo
        (
            string _strFileName,
            Eps_Line[] _aLines,
            int _nLineCount,
            Eps_Arc[] _aArcs,
            int _nArcCount,
            int[] _aLegOrder,
            Eps_Point[] _aPnts,
            int _nPointCount,
            double _dLinearInterval,
            double _dRadialInterval,
            double _dArcPointInterval,
            double _dLeftOffsetWidth,
            double _dRightOffsetWidth,
            double _dBoulevardWidth,
            double _dCutSlope,
            double _dFillSlope,
            int _nProjectInnerSlopes,
            double _dSubgradeAdjustElev,
            bool _bIsCrownPresent,
            bool _bIsProjectLegToTopo,
            double _dLeftEdgeAdjustElev,
            double _dRightEdgeAdjustElev,
            double _dLeftSubgradeAdjustElev,
            double _dRightSubgradeAdjustElev,
            ref Eps_Point[] _aCutFillPoints,
            ref int _nNumCutFillPoints,
            ref Eps_Line[] _aLeftCatchLines,
            ref int _nNumLeftCatchLines,
            ref Eps_Line[] _aRightCatchLines,
            ref int _nNumRightCatchLines,
            ref Eps_Line[] _aLeftCutFillLines,
            ref int _nNumLeftCutFillLines,
            ref Eps_Line[] _aRightCutFillLines,
            ref int _nNumRightCutFillLines
        )
        {
            // Inputs are packed as before: each block reserves double its count, and the loops
            // write only count elements.
            int nStructureSize = 0;
            long nOffset;
            IntPtr ptrLines = IntPtr.Zero, ptrWorkLines = IntPtr.Zero;
            // A null _aLines leaves ptrLines at IntPtr.Zero; otherwise _nLineCount BaseLine
            // elements are written back to back.
            if (_aLines != null)
            {
                nStructureSize = _nLineCount * 2;
                ptrLines = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(BaseLine)));
                ptrWorkLines = ptrLines;
                for (int l_nIndex = 0; l_nIndex < _nLineCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aLines[l_nIndex], ptrWorkLines, true);
                    nOffset = ptrWorkLines.ToInt64();
                    ptrWorkLines = new IntPtr(nOffset + Marshal.SizeOf(typeof(BaseLine)));
                }
            }

            IntPtr ptrArcs = IntPtr.Zero, ptrWorkArcs = IntPtr.Zero;
            // Arcs are packed with BaseArc stride when _aArcs is non-null.
            if (_aArcs != null)
            {
                nStructureSize = _nArcCount * 2;
                ptrArcs = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(BaseArc)));
                ptrWorkArcs = ptrArcs;
                for (int l_nIndex = 0; l_nIndex < _nArcCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aArcs[l_nIndex], ptrWorkArcs, true);
                    nOffset = ptrWorkArcs.ToInt64();
                    ptrWorkArcs = new IntPtr(nOffset + Marshal.SizeOf(typeof(BaseArc)));
                }
            }

            IntPtr ptrLegOrder = IntPtr.Zero, ptrWorkLegOrder = IntPtr.Zero;
            // The leg order spans _nLineCount + _nArcCount ints, so _aLegOrder must have at least
            // that many entries.
            if (_aLegOrder != null)
            {
                nStructureSize = (_nLineCount + _nArcCount) * 2;
                ptrLegOrder = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Int32)));
                ptrWorkLegOrder = ptrLegOrder;
                for (int l_nIndex = 0; l_nIndex < (_nLineCount + _nArcCount); l_nIndex++)
                {
                    Marshal.StructureToPtr(_aLegOrder[l_nIndex], ptrWorkLegOrder, true);
                    nOffset = ptrWorkLegOrder.ToInt64();
                    ptrWorkLegOrder = new IntPtr(nOffset + Marshal.SizeOf(typeof(Int32)));
                }
            }

            IntPtr pPoints = IntPtr.Zero, ptrWorkPoints = IntPtr.Zero;
            // Topo points are laid out with Eps_Point stride, twice _nPointCount slots reserved.
            if (_aPnts != null)
            {
                nStructureSize = _nPointCount * 2;
                pPoints = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Eps_Point)));
                ptrWorkPoints = pPoints;
                for (int l_nIndex = 0; l_nIndex < _nPointCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aPnts[l_nIndex], ptrWorkPoints, true);
                    nOffset = ptrWorkPoints.ToInt64();
                    ptrWorkPoints = new IntPtr(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
                }
            }

            // Five output pointer pairs, all starting at IntPtr.Zero. In each pair the base
            // pointer receives the native array address, and the work pointer walks it while
            // unpacking.
            IntPtr ptrCutFillPoints = IntPtr.Zero;
            IntPtr ptrWorkCutFillPoints = IntPtr.Zero;

            IntPtr ptrLeftCatchLines = IntPtr.Zero;
            IntPtr ptrWorkLeftCatchLines = IntPtr.Zero;

            IntPtr ptrRightCatchLines = IntPtr.Zero;
            IntPtr ptrWorkRightCatchLines = IntPtr.Zero;

            IntPtr ptrLeftCutFillLines = IntPtr.Zero;
            IntPtr ptrWorkLeftCutFillLines = IntPtr.Zero;

            IntPtr ptrRightCutFillLines = IntPtr.Zero;
            IntPtr ptrWorkRightCutFillLines = IntPtr.Zero;

            //epl DLL
            if (!ApplicationUtility.Is64BitInstall)
            {
                // Twenty-four inputs followed by five pointer-and-count pairs, all positional.
                // Many parameters share the double type, so a reorder in the import or in this
                // call still compiles and feeds values into the wrong native parameters.
                Externalx86.epl_CreateCutAndFillFromTopo
                (
                    _strFileName,
                    ptrLines,
                    _nLineCount,
                    ptrArcs,
                    _nArcCount,
                    ptrLegOrder,
                    pPoints,
                    _nPointCount,
                    _dLinearInterval,
                    _dRadialInterval,
                    _dArcPointInterval,
                    _dLeftOffsetWidth,
                    _dRightOffsetWidth,
                    _dBoulevardWidth,
                    _dCutSlope,
                    _dFillSlope,
                    _nProjectInnerSlopes,
                    _dSubgradeAdjustElev,
                    _bIsCrownPresent,
                    _bIsProjectLegToTopo,
                    _dLeftEdgeAdjustElev,
                    _dRightEdgeAdjustElev,
                    _dLeftSubgradeAdjustElev,
                    _dRightSubgradeAdjustElev,
                    ref ptrCutFillPoints,
                    ref _nNumCutFillPoints,
                    ref ptrLeftCatchLines,
                    ref _nNumLeftCatchLines,
                    ref ptrRightCatchLines,
                    ref _nNumRightCatchLines,
                    ref ptrLeftCutFillLines,
                    ref _nNumLeftCutFillLines,
                    ref ptrRightCutFillLines,
                    ref _nNumRightCutFillLines
                );
            }
            else
            {
                Externalx64.epl_CreateCutAndFillFromTopo
                (
                    _strFileName,
                    ptrLines,
                    _nLineCount,
                    ptrArcs,
                    _nArcCount,
                    ptrLegOrder,
                    pPoints,
                    _nPointCount,
                    _dLinearInterval,
                    _dRadialInterval,
                    _dArcPointInterval,
                    _dLeftOffsetWidth,
                    _dRightOffsetWidth,
                    _dBoulevardWidth,
                    _dCutSlope,
                    _dFillSlope,
                    _nProjectInnerSlopes,
                    _dSubgradeAdjustElev,
                    _bIsCrownPresent,
                    _bIsProjectLegToTopo,
                    _dLeftEdgeAdjustElev,
                    _dRightEdgeAdjustElev,
                    _dLeftSubgradeAdjustElev,
                    _dRightSubgradeAdjustElev,
                    ref ptrCutFillPoints,
                    ref _nNumCutFillPoints,
                    ref ptrLeftCatchLines,
                    ref _nNumLeftCatchLines,
                    ref ptrRightCatchLines,
                    ref _nNumRightCatchLines,
                    ref ptrLeftCutFillLines,
                    ref _nNumLeftCutFillLines,
                    ref ptrRightCutFillLines,
                    ref _nNumRightCutFillLines
                );
            }

            // Allocate memory for the cut and fill points
            _aCutFillPoints = new Eps_Point[_nNumCutFillPoints];
            // Cut/fill points are read directly as Eps_Point objects rather than wrapped, because
            // this native array is strided and read by Eps_Point's size.
            ptrWorkCutFillPoints = ptrCutFillPoints;
            for (int l_nIndex = 0; l_nIndex < _nNumCutFillPoints; l_nIndex++)
            {
                _aCutFillPoints[l_nIndex] = (Eps_Point)Marshal.PtrToStructure(ptrWorkCutFillPoints,
                                                                              typeof(Eps_Point));
                Marshal.DestroyStructure(ptrWorkCutFillPoints,
                                         typeof(Eps_Point));
                nOffset = ptrWorkCutFillPoints.ToInt64();
                ptrWorkCutFillPoints = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
            }
            if (ptrCutFillPoints != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrCutFillPoints,
                                         typeof(Eps_Point));
            }

            // Left catch lines are read as BaseLine, wrapped in Eps_Line and advanced by
            // BaseLine's size, for _nNumLeftCatchLines elements.
            _aLeftCatchLines = new Eps_Line[_nNumLeftCatchLines];
            ptrWorkLeftCatchLines = ptrLeftCatchLines;
            for (int l_nIndex = 0; l_nIndex < _nNumLeftCatchLines; l_nIndex++)
            {
                _aLeftCatchLines[l_nIndex] = new Eps_Line((BaseLine)Marshal.PtrToStructure(ptrWorkLeftCatchLines,
                                                                                           typeof(BaseLine)));
                Marshal.DestroyStructure(ptrWorkLeftCatchLines,
                                         typeof(BaseLine));
                nOffset = ptrWorkLeftCatchLines.ToInt64();
                ptrWorkLeftCatchLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrLeftCatchLines != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrLeftCatchLines,
                                         typeof(BaseLine));
            }

            // Right catch lines are unpacked the same way, with their own count.
            _aRightCatchLines = new Eps_Line[_nNumRightCatchLines];
            ptrWorkRightCatchLines = ptrRightCatchLines;
            for (int l_nIndex = 0; l_nIndex < _nNumRightCatchLines; l_nIndex++)
            {
                _aRightCatchLines[l_nIndex] = new Eps_Line((BaseLine)Marshal.PtrToStructure(ptrWorkRightCatchLines,
                                                                                            typeof(BaseLine)));
                Marshal.DestroyStructure(ptrWorkRightCatchLines,
                                         typeof(BaseLine));
                nOffset = ptrWorkRightCatchLines.ToInt64();
                ptrWorkRightCatchLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrRightCatchLines != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrRightCatchLines,
                                         typeof(BaseLine));
            }

            // Left cut/fill lines are unpacked into a new array of _nNumLeftCutFillLines elements.
            _aLeftCutFillLines = new Eps_Line[_nNumLeftCutFillLines];
            ptrWorkLeftCutFillLines = ptrLeftCutFillLines;
            for (int l_nIndex = 0; l_nIndex < _nNumLeftCutFillLines; l_nIndex++)
            {
                _aLeftCutFillLines[l_nIndex] = new Eps_Line((BaseLine)Marshal.PtrToStructure(ptrWorkLeftCutFillLines,
                                                                                             typeof(BaseLine)));
                Marshal.DestroyStructure(ptrWorkLeftCutFillLines,
                                         typeof(BaseLine));
                nOffset = ptrWorkLeftCutFillLines.ToInt64();
                ptrWorkLeftCutFillLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrLeftCutFillLines != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrLeftCutFillLines,
                                         typeof(BaseLine));
            }

            // Right cut/fill lines are the last output; a native count of 0 yields an empty array.
            _aRightCutFillLines = new Eps_Line[_nNumRightCutFillLines];
            ptrWorkRightCutFillLines = ptrRightCutFillLines;
            for (int l_nIndex = 0; l_nIndex < _nNumRightCutFillLines; l_nIndex++)
            {
                _aRightCutFillLines[l_nIndex] = new Eps_Line((BaseLine)Marshal.PtrToStructure(ptrWorkRightCutFillLines,
                                                                                              typeof(BaseLine)));
                Marshal.DestroyStructure(ptrWorkRightCutFillLines,
                                         typeof(BaseLine));
                nOffset = ptrWorkRightCutFillLines.ToInt64();
                ptrWorkRightCutFillLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrRightCutFillLines != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrRightCutFillLines,
                                         typeof(BaseLine));
            }

            // Input cleanup follows: destroy each packed element, then free the base block if one
            // exists.
            ptrWorkLines = ptrLines;
            for (int l_nIndex = 0; l_nIndex < _nLineCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkLines, typeof(BaseLine));
                nOffset = ptrWorkLines.ToInt64();
                ptrWorkLines = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseLine)));
            }
            if (ptrLines != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrLines);
            }

            // The arc input is destroyed element by element with BaseArc stride, then freed.
            ptrWorkArcs = ptrArcs;
            for (int l_nIndex = 0; l_nIndex < _nArcCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkArcs, typeof(BaseArc));
                nOffset = ptrWorkArcs.ToInt64();
                ptrWorkArcs = (IntPtr)(nOffset + Marshal.SizeOf(typeof(BaseArc)));
            }
            if (ptrArcs != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrArcs);
            }

            // The leg-order ints are walked over line count plus arc count entries before the
            // block is freed.
            ptrWorkLegOrder = ptrLegOrder;
            for (int l_nIndex = 0; l_nIndex < (_nLineCount + _nArcCount); l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkLegOrder, typeof(Int32));
                nOffset = ptrWorkLegOrder.ToInt64();
                ptrWorkLegOrder = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Int32)));
            }
            if (ptrLegOrder != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ptrLegOrder);
            }

            // The point block is cleaned last, with Eps_Point as the destroy type and stride.
            ptrWorkPoints = pPoints;
            for (int l_nIndex = 0; l_nIndex < _nPointCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkPoints, typeof(Eps_Point));
                nOffset = ptrWorkPoints.ToInt64();
                ptrWorkPoints = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
            }
            if (pPoints != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pPoints);
            }
        }

        /// <summary>
        /// Packs the topo points and, when the caller supplies them, the three existing
        /// triangle-point arrays, then calls the native triangle routine with the file name.
        /// Afterwards it rebuilds three arrays of the length the native call left in
        /// _nNumTriangles. All three results are sized by that one count, so index i lines up
        /// across them.
        /// </summary>
        public static void GenerateTrianglesFromTopo
        (
            string _strFileName,
            Eps_Point[] _aPnts,
            int _nPointCount,
            ref Eps_Point[] _aFirstTrianglePoints,
            ref Eps_Point[] _aSecondTrianglePoints,
            ref Eps_Point[] _aThirdTrianglePoints,
            ref int _nNumTriangles
        )
        {
            int nStructureSize = 0;
            long nOffset;
            IntPtr pPoints = IntPtr.Zero, ptrWorkPoints = IntPtr.Zero;
            if (_aPnts != null)
            {
                // Twice _nPointCount Eps_Point slots are reserved, and _nPointCount are written.
                nStructureSize = _nPointCount * 2;
                pPoints = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Eps_Point)));
                ptrWorkPoints = pPoints;
                for (int l_nIndex = 0; l_nIndex < _nPointCount; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aPnts[l_nIndex], ptrWorkPoints, true);
                    nOffset = ptrWorkPoints.ToInt64();
                    ptrWorkPoints = new IntPtr(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
                }
            }

            IntPtr ptrFirstTrianglePoints = IntPtr.Zero;
            IntPtr ptrWorkFirstTrianglePoints = IntPtr.Zero;
            // An existing triangle array is packed only when non-null, and its length is taken
            // from the incoming _nNumTriangles, so a caller passing arrays must also pass a count
            // no larger than their length.
            if (_aFirstTrianglePoints != null)
            {
                // Twice _nNumTriangles slots of Eps_Point are reserved per array; for example, 10
                // triangles reserve 20 points and 10 are written.
                nStructureSize = _nNumTriangles * 2;
                ptrFirstTrianglePoints = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Eps_Point)));
                ptrWorkFirstTrianglePoints = ptrFirstTrianglePoints;
                for (int l_nIndex = 0; l_nIndex < _nNumTriangles; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aFirstTrianglePoints[l_nIndex], ptrWorkFirstTrianglePoints, true);
                    nOffset = ptrWorkFirstTrianglePoints.ToInt64();
                    ptrWorkFirstTrianglePoints = new IntPtr(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
                }
            }

            IntPtr ptrSecondTrianglePoints = IntPtr.Zero;
            IntPtr ptrWorkSecondTrianglePoints = IntPtr.Zero;
            // The second array is packed like the first, using the same incoming count.
            if (_aSecondTrianglePoints != null)
            {
                nStructureSize = _nNumTriangles * 2;
                ptrSecondTrianglePoints = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Eps_Point)));
                ptrWorkSecondTrianglePoints = ptrSecondTrianglePoints;
                for (int l_nIndex = 0; l_nIndex < _nNumTriangles; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aSecondTrianglePoints[l_nIndex], ptrWorkSecondTrianglePoints, true);
                    nOffset = ptrWorkSecondTrianglePoints.ToInt64();
                    ptrWorkSecondTrianglePoints = new IntPtr(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
                }
            }

            IntPtr ptrThirdTrianglePoints = IntPtr.Zero;
            IntPtr ptrWorkThirdTrianglePoints = IntPtr.Zero;
            // The third array is packed like the others, so all three input arrays share one
            // count.
            if (_aThirdTrianglePoints != null)
            {
                nStructureSize = _nNumTriangles * 2;
                ptrThirdTrianglePoints = Marshal.AllocHGlobal(nStructureSize * Marshal.SizeOf(typeof(Eps_Point)));
                ptrWorkThirdTrianglePoints = ptrThirdTrianglePoints;
                for (int l_nIndex = 0; l_nIndex < _nNumTriangles; l_nIndex++)
                {
                    Marshal.StructureToPtr(_aThirdTrianglePoints[l_nIndex], ptrWorkThirdTrianglePoints, true);
                    nOffset = ptrWorkThirdTrianglePoints.ToInt64();
                    ptrWorkThirdTrianglePoints = new IntPtr(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
                }
            }

            //epl DLL
            if (!ApplicationUtility.Is64BitInstall)
            {
                // The three triangle pointers and the count go by ref, so the native call can
                // return its own arrays and a new count; the loops below read from whatever
                // pointers it leaves.
                Externalx86.epl_GenerateTrianglesFromTopo
                (
                    _strFileName,
                    pPoints,
                    _nPointCount,
                    ref ptrFirstTrianglePoints,
                    ref ptrSecondTrianglePoints,
                    ref ptrThirdTrianglePoints,
                    ref _nNumTriangles
                );
            }
            else
            {
                Externalx64.epl_GenerateTrianglesFromTopo
                (
                    _strFileName,
                    pPoints,
                    _nPointCount,
                    ref ptrFirstTrianglePoints,
                    ref ptrSecondTrianglePoints,
                    ref ptrThirdTrianglePoints,
                    ref _nNumTriangles
                );
            }

            // Allocate memory for the three array of points for the triangles
            _aFirstTrianglePoints = new Eps_Point[_nNumTriangles];
            // Reads _nNumTriangles points from the first returned array, with Eps_Point stride,
            // into a new managed array.
            ptrWorkFirstTrianglePoints = ptrFirstTrianglePoints;
            for (int l_nIndex = 0; l_nIndex < _nNumTriangles; l_nIndex++)
            {
                _aFirstTrianglePoints[l_nIndex] = (Eps_Point)Marshal.PtrToStructure(ptrWorkFirstTrianglePoints,
                                                                                    typeof(Eps_Point));
                Marshal.DestroyStructure(ptrWorkFirstTrianglePoints,
                                         typeof(Eps_Point));
                nOffset = ptrWorkFirstTrianglePoints.ToInt64();
                ptrWorkFirstTrianglePoints = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
            }
            if (ptrFirstTrianglePoints != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrFirstTrianglePoints,
                                         typeof(Eps_Point));
            }

            // The second array is rebuilt over the same count, keeping its indices aligned with
            // the first.
            _aSecondTrianglePoints = new Eps_Point[_nNumTriangles];
            ptrWorkSecondTrianglePoints = ptrSecondTrianglePoints;
            for (int l_nIndex = 0; l_nIndex < _nNumTriangles; l_nIndex++)
            {
                _aSecondTrianglePoints[l_nIndex] = (Eps_Point)Marshal.PtrToStructure(ptrWorkSecondTrianglePoints,
                                                                                     typeof(Eps_Point));
                Marshal.DestroyStructure(ptrWorkSecondTrianglePoints,
                                         typeof(Eps_Point));
                nOffset = ptrWorkSecondTrianglePoints.ToInt64();
                ptrWorkSecondTrianglePoints = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
            }
            if (ptrSecondTrianglePoints != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrSecondTrianglePoints,
                                         typeof(Eps_Point));
            }

            // The third array completes the set, read with the same stride and count.
            _aThirdTrianglePoints = new Eps_Point[_nNumTriangles];
            ptrWorkThirdTrianglePoints = ptrThirdTrianglePoints;
            for (int l_nIndex = 0; l_nIndex < _nNumTriangles; l_nIndex++)
            {
                _aThirdTrianglePoints[l_nIndex] = (Eps_Point)Marshal.PtrToStructure(ptrWorkThirdTrianglePoints,
                                                                                    typeof(Eps_Point));
                Marshal.DestroyStructure(ptrWorkThirdTrianglePoints,
                                         typeof(Eps_Point));
                nOffset = ptrWorkThirdTrianglePoints.ToInt64();
                ptrWorkThirdTrianglePoints = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
            }
            if (ptrThirdTrianglePoints != IntPtr.Zero)
            {
                Marshal.DestroyStructure(ptrThirdTrianglePoints,
                                         typeof(Eps_Point));
            }

            // Frees the topo point block this method allocated, after destroying each packed
            // point.
            ptrWorkPoints = pPoints;
            for (int l_nIndex = 0; l_nIndex < _nPointCount; l_nIndex++)
            {
                Marshal.DestroyStructure(ptrWorkPoints, typeof(Eps_Point));
                nOffset = ptrWorkPoints.ToInt64();
                ptrWorkPoints = (IntPtr)(nOffset + Marshal.SizeOf(typeof(Eps_Point)));
            }
            if (pPoints != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(pPoints);
            }
        }
        #endregion

        #region EPL DLL Imports
        /// <summary>
        /// Private P/Invoke declarations bound to SITESWrapperx86.dll, called only on the branch
        /// where Is64BitInstall is false. Entry points are looked up by method name on first call
        /// and use the default Winapi calling convention, so each name and parameter list has to
        /// match the native export.
        /// </summary>
        private class Externalx86
        {
            /// <summary>
            /// A bool return is marshaled as a 4-byte Win32 BOOL by default, with nonzero read as
            /// true.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplLM_GetLicense();

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplLM_IsNodeLicense();

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplLM_LicenseManagement();

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplLM_IsBorrowedNetworkLicense();

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplLM_BorrowNetworkLicense();

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplLM_ReturnBorrowedLicense();

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplLM_ReturnLicense();

            /// <summary>
            /// Both pointers have to address blocks holding a marshaled point; the wrapper ensures
            /// this by allocating and filling them first.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplDLLGeoE_ArePntsDuplicates2D
            (
                IntPtr _pFirstCheckPnt,
                IntPtr _pSecondCheckPnt,
                double _dTolerance
            );

            /// <summary>
            /// The angle comes back through ref double, which the marshaler passes as a pointer to
            /// the caller's variable for the duration of the call.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcHorzAngByThreePnts(IntPtr _pStartPnt,
                                                                       IntPtr _pVertex,
                                                                       IntPtr _pEndPnt,
                                                                       int _nAngleType,
                                                                       ref double _dAngle,
                                                                       double _dPointTol);

            /// <summary>
            /// Void import whose only result is the ref double.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_NormalizeRadians(double _dAngle,
                                                                  ref double _dReturnValue);

            /// <summary>
            /// Same shape as the distance import below; only the entry point differs.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcHorzDirBtwnTwoPnts(IntPtr _pFirstPnt,
                                                                       IntPtr _pSecondPnt,
                                                                       ref double _dDirection,
                                                                       double _dMinDist);

            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcHorzDistBtwnTwoPnts(IntPtr _pFirstPnt,
                                                                        IntPtr _pSecondPnt,
                                                                        ref double _dDistance,
                                                                        double _dMinDist);

            /// <summary>
            /// _NewPnt is an output buffer allocated by the caller; the native routine writes into
            /// it rather than allocating one.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcPolarToXY(IntPtr _pStartPnt,
                                                              double _dPolarDirection,
                                                              double _dPolarDistance,
                                                              IntPtr _NewPnt);

            /// <summary>
            /// _pStaOffPnt is an output block sized by the wrapper from Eps_Point.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_FindStaOffPointAlongArc(IntPtr _pArc,
                                                                        double _dStation,
                                                                        double _dOffset,
                                                                        IntPtr _pStaOffPnt);

            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_FindStaOffPointAlongLine(IntPtr _pLine,
                                                                         double _dStation,
                                                                         double _dOffset,
                                                                         IntPtr _pStaOffPnt);

            /// <summary>
            /// Two point pointers in and one ref double out; the wrapper passes the caller's
            /// variable straight through.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcTangentDirOfArc(IntPtr _pArcPnt,
                                                                    IntPtr _pRadiusPnt,
                                                                    int _nArcDirection,
                                                                    ref double _dTangentDir);

            /// <summary>
            /// _pStation and _pOffset are ref doubles, passed as pointers to the wrapper's
            /// variables.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcStationOffsetAlongLine(IntPtr _pPoint,
                                                                           IntPtr _pLine,
                                                                           ref double _pStation,
                                                                           ref double _pOffset,
                                                                           double _dStaTolerance);

            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcStationOffsetAlongArc(IntPtr _pPoint,
                                                                          IntPtr _pArc,
                                                                          ref double _pStation,
                                                                          ref double _pOffset,
                                                                          double _dStaTolerance);

            /// <summary>
            /// Scalars only: radius and delta by value, and the arc length out through
            /// dReturnValue.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_SolveArcLenByRadiusAndDelta(double _dRadius,
                                                                             double _dDeltaAngle,
                                                                             ref double dReturnValue);

            /// <summary>
            /// _OffsetArc is an output block that the wrapper sizes from Eps_Arc and later reads as
            /// BaseArc.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_ConstructOffsetArc
            (
                IntPtr _pOrigArc,
                double _dOffsetDist,
                int _nOffsetDir,
                IntPtr _OffsetArc
            );

            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_ConstructOffsetLine
            (
                IntPtr _pOrigLine,
                double _dOffsetDist,
                int _nOffsetDir,
                IntPtr _OffsetLine
            );

            /// <summary>
            /// Third pointer is the midpoint output block; the first two are inputs.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcMidPointBetweenTwoPoints
            (
                IntPtr _pFirstPoint,
                IntPtr _pSecondPoint,
                IntPtr _pMidPoint
            );

            /// <summary>
            /// Point pointers and directions alternate in this order, and the wrapper matches it
            /// argument for argument.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_IntersectTwoDirs2D
            (
                IntPtr _pFirstPnt,
                double _dFirstDir,
                IntPtr _pSecondPnt,
                double _dSecondDir,
                IntPtr _pInterPnt,
                double _dTolerance
            );

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplDLLGeoE_ArePntsDuplicates3D(
                IntPtr _pFirstCheckPnt,
                IntPtr _pSecondCheckPnt,
                double _dTolerance);

            /// <summary>
            /// The pointer named _pFirstPnt here receives the wrapper's _PntOfArc block.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_CalcArcStructFromPCAndPTAndRP(IntPtr _pFirstPnt,
                                                                               IntPtr _pRadiusPoint,
                                                                               IntPtr _pPntOfTangency,
                                                                               int _nDirection,
                                                                               IntPtr _pArcStruct);

            /// <summary>
            /// Two output blocks after the arc input; the wrapper reads both back.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_FindMinMaxOfArc
            (
                IntPtr _pArc,
                IntPtr _pMinPnt,
                IntPtr _pMaxPnt
            );

            /// <summary>
            /// The arc pointer is an input-only block; the bool carries the whole answer.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplDLLGeoE_IsPointOnArc2D(IntPtr _pPoint,
                                                                IntPtr pArc,
                                                                double _dPointTolerance);

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplDLLGeoE_IsPointOnLine2D(IntPtr _pPoint,
                                                                 IntPtr pLine,
                                                                 double _dPointTolerance);

            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplDLLGeoE_DoBoundingBoxesOverlap(IntPtr _pLineOne,
                                                                        IntPtr _pLineTwo,
                                                                        double _dPointTolerance);

            /// <summary>
            /// The wrapper takes its result from the ref parameter dReturnValue.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern double eplDLLGeoE_CalcPlaneDistBtwnTwoPnts
            (
                double _dFirstPntRightLeft,
                double _dFirstPntUpDown,
                double _dSecondPntRightLeft,
                double _dSecondPntUpDown,
                ref double dReturnValue
            );

            /// <summary>
            /// The third pointer is the vector output block, shaped like a point.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_MakeVector
            (
                IntPtr _pInitialPnt,
                IntPtr _pFinalPnt,
                IntPtr _pVector
            );

            /// <summary>
            /// Takes two line blocks and a tolerance and returns an int.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CheckIfLineInsideLine
            (
                IntPtr _pLineOne,
                IntPtr _pLineTwo,
                double _dPointTolerance
            );

            /// <summary>
            /// The int return is handed straight back by the wrapper, and the delta arrives by ref.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_SolveDeltaByChordLenAndRadius
            (
                double _dChordLength,
                double _dRadius,
                ref double _dDeltaAngle
            );

            /// <summary>
            /// Void import; the tangent length is written through dReturnValue.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_SolveTanLenByRadiusAndDelta
            (
                double _dRadius,
                double _dDeltaAngle,
                ref double dReturnValue
            );

            /// <summary>
            /// Three input point blocks, then the radius-point output block.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_CalcRadiusPointFromPCAndPIAndPT
            (
                IntPtr _pPntOfCurve,
                IntPtr _pPntOfInter,
                IntPtr _pPntOfTangency,
                IntPtr _pRadiusPoint
            );

            /// <summary>
            /// _pPoint is read and written in place; the wrapper copies it back after the call.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_RotatePoint(IntPtr _pPoint,
                                                             IntPtr _pReferencePoint,
                                                             double _dDirection);

            [DllImport("SITESWrapperx86.dll")]
            public static extern int eplDLLGeoE_CalcVertDirBtwnTwoPnts(
                IntPtr _pFirstPnt,
                IntPtr _pSecondPnt,
                ref double _dDirection,
                double _dMinDist);

            /// <summary>
            /// Writes the 3D point into _NewPnt, a block allocated by the caller.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_CalcPolarToXYZ(IntPtr pStartPnt,
                                                                double _dHorzPolarDirection,
                                                                double _dVertPolarDirection,
                                                                double _dPolarSlopeDistance,
                                                                IntPtr _NewPnt);

            /// <summary>
            /// Two point blocks in, three ref doubles out.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_CalcXYZToPolar(IntPtr pStartPnt,
                                                                IntPtr pEndPnt,
                                                                ref double _dHorzPolarDirection,
                                                                ref double _dVertPolarDirection,
                                                                ref double _dPolarSlopeDistance);

            /// <summary>
            /// Takes an arc block and writes the incoming tangent direction through ref.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_CalcTangentInDirOfArc(IntPtr pArc,
                                                                       ref double _dTangentInDir);

            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_CalcTangentOutDirOfArc(IntPtr pArc,
                                                                        ref double _dTangentOutDir);

            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLGeoE_CalcArcChordArea(IntPtr pArc,
                                                                  ref double _dChordArea);

            /// <summary>
            /// Six array pointers with their counts; a pointer may be IntPtr.Zero when the wrapper
            /// received a null array.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern bool eplDLLGeoE_IsLegListInsideLegList(
                IntPtr _pTestLines,
                int _nTestLineCount,
                IntPtr _pTestArcs,
                int _nTestArcCount,
                IntPtr _pTestLegOrder,
                IntPtr _pLines,
                int _nLineCount,
                IntPtr _pArcs,
                int _nArcCount,
                IntPtr _pLegOrder,
                double _dTolerance);

            /// <summary>
            /// CharSet.Auto marshals the string as Unicode on current Windows, and the runtime also
            /// looks for a W-suffixed export name.
            /// </summary>
            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern void eplDLLFilP_SetRegAppProgramKey(String _strKey);

            /// <summary>
            /// The StringBuilder is passed as an in/out character buffer sized to its capacity, and
            /// native writes are visible to the wrapper after the call.
            /// </summary>
            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetSupportPath(String _strFilename, System.Text.StringBuilder _SupportPath);

            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetProgramPath(String _strFilename, System.Text.StringBuilder _ProgramPath);

            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetHelpPath(String _strFilename, System.Text.StringBuilder _HelpPath);

            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetImagePath(String _strFilename, System.Text.StringBuilder _ImagePath);

            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetSymbolsPath(String _strFilename, System.Text.StringBuilder _SymbolsPath);

            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetTutorialPath(String _strFilename, System.Text.StringBuilder _TutorialPath);

            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetLibraryPath(String _strFilename, System.Text.StringBuilder _LibraryPath);

            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetSamplePath(String _strFilename, System.Text.StringBuilder _SamplePath);

            /// <summary>
            /// The modulo result comes back through _dReturnValue, which the wrapper initializes to
            /// 0.0.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLCalE_fmod
            (
                double _dFirstOperand,
                double _dSecondOperand,
                double _dTolerance,
                ref double _dReturnValue
            );


            /// <summary>
            /// The rounded value is written through _dRoundedValue; the function itself returns
            /// nothing.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLCalE_RoundValue
            (
                double _dValue,
                int _nPrecision,
                ref double _dRoundedValue
            );

            /// <summary>
            /// Takes two point blocks; the scalar result is written through ref.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLLCalE_CalcComponentKOfCrossProduct
            (
                IntPtr _pFirstPoint,
                IntPtr _pSecondPoint,
                ref double _dReturnValue
            );

            /// <summary>
            /// Receives the enum value already cast to int by the wrapper.
            /// </summary>
            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLL_SetRevitVersion(int _nRevitVersion);

            [DllImport("SITESWrapperx86.dll")]
            public static extern void eplDLL_UnloadHelper();

            /// <summary>
            /// CharSet.Unicode marshals the file name as a UTF-16 string. The ref IntPtr outputs
            /// receive native array addresses, and the ref ints receive their element counts.
            /// </summary>
            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Unicode)]
            public static extern void epl_CreateCatchLinesAndFeatureLinesFromTopo
            (
                String _strFileName,
                [MarshalAs(UnmanagedType.LPArray)] IntPtr _pLines,
                int _nLineCount,
                IntPtr _pArcs,
                int _nArcCount,
                IntPtr _pLegOrder,
                IntPtr _pPnts,
                int _nPointCount,
                double _dLinearInterval,
                double _dRadialInterval,
                double _dArcPointInterval,
                double _dCutSlope,
                double _dFillSlope,
                bool _bProjectLeft,
                ref IntPtr _aLeftCatchLines,
                ref int _nNumLeftCatchLines,
                ref IntPtr _aFeatureLines,
                ref int _nFeatureLines
            );

            /// <summary>
            /// Positional signature mirrored by the x64 import and by the wrapper's call, so all
            /// three have to change together.
            /// </summary>
            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Unicode)]
            public static extern void epl_CreateCutAndFillFromTopo
            (
                String _strFileName,
                [MarshalAs(UnmanagedType.LPArray)] IntPtr _pLines,
                int _nLineCount,
                IntPtr _pArcs,
                int _nArcCount,
                IntPtr _pLegOrder,
                IntPtr _pPnts,
                int _nPointCount,
                double _dLinearInterval,
                double _dRadialInterval,
                double _dArcPointInterval,
                double _dLeftOffsetWidth,
                double _dRightOffsetWidth,
                double _dBoulevardWidth,
                double _dCutSlope,
                double _dFillSlope,
                int _nProjectInnerSlopes,
                double _dSubgradeAdjustElev,
                bool _bIsCrownPresent,
                bool _bIsProjectLegToTopo,
                double _dLeftEdgeAdjustElev,
                double _dRightEdgeAdjustElev,
                double _dLeftSubgradeAdjustElev,
                double _dRightSubgradeAdjustElev,
                ref IntPtr _aCutFillPoints,
                ref int _nNumCutFillPoints,
                ref IntPtr _aLeftCatchLines,
                ref int _nNumLeftCatchLines,
                ref IntPtr _aRightCatchLines,
                ref int _nNumRightCatchLines,
                ref IntPtr _aLeftCutFillLines,
                ref int _nNumLeftCutFillLines,
                ref IntPtr _aRightCutFillLines,
                ref int _nNumRightCutFillLines
            );

            /// <summary>
            /// The triangle arrays are passed as ref IntPtr, so the native side can read what the
            /// wrapper packed and return its own pointers.
            /// </summary>
            [DllImport("SITESWrapperx86.dll", CharSet = CharSet.Unicode)]
            public static extern void epl_GenerateTrianglesFromTopo
            (
                String _strFileName,
                IntPtr _pPnts,
                int _nPointCount,
                ref IntPtr _aFirstTrianglePnts,
                ref IntPtr _aSecondTrianglePnts,
                ref IntPtr _aThirdTrianglePnts,
                ref int _nNumTriangles
            );
        }
        #endregion

        #region EPL x64 Imports
        /// <summary>
        /// Twin of Externalx86, bound to SitesDLLWrapper.dll and used when Is64BitInstall is true.
        /// Every wrapper passes the same arguments to both classes, so each declaration here has to
        /// keep the same name, parameter order and types as its x86 counterpart.
        /// </summary>
        private class Externalx64
        {
            /// <summary>
            /// A 64-bit process has a single native calling convention, so the default Winapi
            /// setting has no effect here.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplLM_GetLicense();

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplLM_IsNodeLicense();

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplLM_LicenseManagement();

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplLM_IsBorrowedNetworkLicense();

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplLM_BorrowNetworkLicense();

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplLM_ReturnBorrowedLicense();

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplLM_ReturnLicense();

            /// <summary>
            /// Same pointer-and-tolerance signature as the x86 declaration, as the shared wrapper
            /// call requires.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplDLLGeoE_ArePntsDuplicates2D
            (
                IntPtr _pFirstCheckPnt,
                IntPtr _pSecondCheckPnt,
                double _dTolerance
            );

            /// <summary>
            /// The ref double angle and the int return mirror the x86 declaration exactly.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcHorzAngByThreePnts(IntPtr _pStartPnt,
                                                                       IntPtr _pVertex,
                                                                       IntPtr _pEndPnt,
                                                                       int _nAngleType,
                                                                       ref double _dAngle,
                                                                       double _dPointTol);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_NormalizeRadians(double _dAngle,
                                                                  ref double _dReturnValue);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcHorzDirBtwnTwoPnts(IntPtr _pFirstPnt,
                                                                       IntPtr _pSecondPnt,
                                                                       ref double _dDirection,
                                                                       double _dMinDist);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcHorzDistBtwnTwoPnts(IntPtr _pFirstPnt,
                                                                        IntPtr _pSecondPnt,
                                                                        ref double _dDistance,
                                                                        double _dMinDist);

            /// <summary>
            /// _NewPnt is again a block allocated by the caller that native code fills.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcPolarToXY(IntPtr _pStartPnt,
                                                              double _dPolarDirection,
                                                              double _dPolarDistance,
                                                              IntPtr _NewPnt);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_FindStaOffPointAlongArc(IntPtr _pArc,
                                                                        double _dStation,
                                                                        double _dOffset,
                                                                        IntPtr _pStaOffPnt);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_FindStaOffPointAlongLine(IntPtr _pLine,
                                                                         double _dStation,
                                                                         double _dOffset,
                                                                         IntPtr _pStaOffPnt);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcTangentDirOfArc(IntPtr _pArcPnt,
                                                                    IntPtr _pRadiusPnt,
                                                                    int _nArcDirection,
                                                                    ref double _dTangentDir);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcStationOffsetAlongLine(IntPtr _pPoint,
                                                                           IntPtr _pLine,
                                                                           ref double _pStation,
                                                                           ref double _pOffset,
                                                                           double _dStaTolerance);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcStationOffsetAlongArc(IntPtr _pPoint,
                                                                          IntPtr _pArc,
                                                                          ref double _pStation,
                                                                          ref double _pOffset,
                                                                          double _dStaTolerance);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_SolveArcLenByRadiusAndDelta(double _dRadius,
                                                                             double _dDeltaAngle,
                                                                             ref double dReturnValue);

            /// <summary>
            /// In a 64-bit process the IntPtr arguments are 8 bytes wide, which the marshaler
            /// handles without changes to the wrapper.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_ConstructOffsetArc
            (
                IntPtr _pOrigArc,
                double _dOffsetDist,
                int _nOffsetDir,
                IntPtr _OffsetArc
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_ConstructOffsetLine
            (
                IntPtr _pOrigLine,
                double _dOffsetDist,
                int _nOffsetDir,
                IntPtr _OffsetLine
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcMidPointBetweenTwoPoints
            (
                IntPtr _pFirstPoint,
                IntPtr _pSecondPoint,
                IntPtr _pMidPoint
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_IntersectTwoDirs2D
            (
                IntPtr _pFirstPnt,
                double _dFirstDir,
                IntPtr _pSecondPnt,
                double _dSecondDir,
                IntPtr _pInterPnt,
                double _dTolerance
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplDLLGeoE_ArePntsDuplicates3D(
                IntPtr _pFirstCheckPnt,
                IntPtr _pSecondCheckPnt,
                double _dTolerance);

            /// <summary>
            /// Point order matches the x86 twin: the arc point, radius point and tangency point
            /// blocks, then the output arc block.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_CalcArcStructFromPCAndPTAndRP(IntPtr _pFirstPnt,
                                                                               IntPtr _pRadiusPoint,
                                                                               IntPtr _pPntOfTangency,
                                                                               int _nDirection,
                                                                               IntPtr _pArcStruct);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_FindMinMaxOfArc
            (
                IntPtr _pArc,
                IntPtr _pMinPnt,
                IntPtr _pMaxPnt
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplDLLGeoE_IsPointOnArc2D(IntPtr _pPoint,
                                                                IntPtr pArc,
                                                                double _dPointTolerance);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplDLLGeoE_IsPointOnLine2D(IntPtr _pPoint,
                                                                 IntPtr pLine,
                                                                 double _dPointTolerance);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplDLLGeoE_DoBoundingBoxesOverlap(IntPtr _pLineOne,
                                                                        IntPtr _pLineTwo,
                                                                        double _dPointTolerance);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern double eplDLLGeoE_CalcPlaneDistBtwnTwoPnts
            (
                double _dFirstPntRightLeft,
                double _dFirstPntUpDown,
                double _dSecondPntRightLeft,
                double _dSecondPntUpDown,
                ref double dReturnValue
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_MakeVector
            (
                IntPtr _pInitialPnt,
                IntPtr _pFinalPnt,
                IntPtr _pVector
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CheckIfLineInsideLine
            (
                IntPtr _pLineOne,
                IntPtr _pLineTwo,
                double _dPointTolerance
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_SolveDeltaByChordLenAndRadius
            (
                double _dChordLength,
                double _dRadius,
                ref double _dDeltaAngle
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_SolveTanLenByRadiusAndDelta
            (
                double _dRadius,
                double _dDeltaAngle,
                ref double dReturnValue
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_CalcRadiusPointFromPCAndPIAndPT
            (
                IntPtr _pPntOfCurve,
                IntPtr _pPntOfInter,
                IntPtr _pPntOfTangency,
                IntPtr _pRadiusPoint
            );

            /// <summary>
            /// In-place rotation of the block behind _pPoint, as on x86.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_RotatePoint(IntPtr _pPoint,
                                                             IntPtr _pReferencePoint,
                                                             double _dDirection);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern int eplDLLGeoE_CalcVertDirBtwnTwoPnts(
                IntPtr _pFirstPnt,
                IntPtr _pSecondPnt,
                ref double _dDirection,
                double _dMinDist);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_CalcPolarToXYZ(IntPtr pStartPnt,
                                                                double _dHorzPolarDirection,
                                                                double _dVertPolarDirection,
                                                                double _dPolarSlopeDistance,
                                                                IntPtr _NewPnt);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_CalcXYZToPolar(IntPtr pStartPnt,
                                                                IntPtr pEndPnt,
                                                                ref double _dHorzPolarDirection,
                                                                ref double _dVertPolarDirection,
                                                                ref double _dPolarSlopeDistance);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_CalcTangentInDirOfArc(IntPtr pArc,
                                                                       ref double _dTangentInDir);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_CalcTangentOutDirOfArc(IntPtr pArc,
                                                                        ref double _dTangentOutDir);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLGeoE_CalcArcChordArea(IntPtr pArc,
                                                                  ref double _dChordArea);

            /// <summary>
            /// Six array pointers and counts, in the same order the wrapper passes them.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern bool eplDLLGeoE_IsLegListInsideLegList(
                IntPtr _pTestLines,
                int _nTestLineCount,
                IntPtr _pTestArcs,
                int _nTestArcCount,
                IntPtr _pTestLegOrder,
                IntPtr _pLines,
                int _nLineCount,
                IntPtr _pArcs,
                int _nArcCount,
                IntPtr _pLegOrder,
                double _dTolerance);

            /// <summary>
            /// The key is marshaled under CharSet.Auto, as in the x86 twin.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern void eplDLLFilP_SetRegAppProgramKey(String _strKey);

            /// <summary>
            /// The path buffer is the caller's StringBuilder, filled in place.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetSupportPath(String _strFilename, System.Text.StringBuilder _SupportPath);

            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetProgramPath(String _strFilename, System.Text.StringBuilder _ProgramPath);

            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetHelpPath(String _strFilename, System.Text.StringBuilder _HelpPath);

            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetImagePath(String _strFilename, System.Text.StringBuilder _ImagePath);

            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetSymbolsPath(String _strFilename, System.Text.StringBuilder _SymbolsPath);

            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetTutorialPath(String _strFilename, System.Text.StringBuilder _TutorialPath);

            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetLibraryPath(String _strFilename, System.Text.StringBuilder _LibraryPath);

            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Auto)]
            public static extern int eplDLLFilP_GetSamplePath(String _strFilename, System.Text.StringBuilder _SamplePath);

            /// <summary>
            /// Scalar modulo with a ref result, identical in shape to the x86 declaration.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLCalE_fmod
            (
                double _dFirstOperand,
                double _dSecondOperand,
                double _dTolerance,
                ref double _dReturnValue
            );


            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLCalE_RoundValue
            (
                double _dValue,
                int _nPrecision,
                ref double _dRoundedValue
            );

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLLCalE_CalcComponentKOfCrossProduct
            (
                IntPtr _pFirstPoint,
                IntPtr _pSecondPoint,
                ref double _dReturnValue
            );

            /// <summary>
            /// Takes the enum value as int, as passed by the wrapper.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLL_SetRevitVersion(int _nRevitVersion);

            [DllImport("SitesDLLWrapper.dll")]
            public static extern void eplDLL_UnloadHelper();

            /// <summary>
            /// Unicode file name, packed input arrays, and ref pointer-and-count outputs for catch
            /// and feature lines.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Unicode)]
            public static extern void epl_CreateCatchLinesAndFeatureLinesFromTopo
            (
                String _strFileName,
                [MarshalAs(UnmanagedType.LPArray)] IntPtr _pLines,
                int _nLineCount,
                IntPtr _pArcs,
                int _nArcCount,
                IntPtr _pLegOrder,
                IntPtr _pPnts,
                int _nPointCount,
                double _dLinearInterval,
                double _dRadialInterval,
                double _dArcPointInterval,
                double _dCutSlope,
                double _dFillSlope,
                bool _bProjectLeft,
                ref IntPtr _aLeftCatchLines,
                ref int _nNumLeftCatchLines,
                ref IntPtr _aFeatureLines,
                ref int _nFeatureLines
            );

            /// <summary>
            /// Must stay argument-for-argument identical to the x86 declaration, because the
            /// wrapper passes the same list to both.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Unicode)]
            public static extern void epl_CreateCutAndFillFromTopo
            (
                String _strFileName,
                [MarshalAs(UnmanagedType.LPArray)] IntPtr _pLines,
                int _nLineCount,
                IntPtr _pArcs,
                int _nArcCount,
                IntPtr _pLegOrder,
                IntPtr _pPnts,
                int _nPointCount,
                double _dLinearInterval,
                double _dRadialInterval,
                double _dArcPointInterval,
                double _dLeftOffsetWidth,
                double _dRightOffsetWidth,
                double _dBoulevardWidth,
                double _dCutSlope,
                double _dFillSlope,
                int _nProjectInnerSlopes,
                double _dSubgradeAdjustElev,
                bool _bIsCrownPresent,
                bool _bIsProjectLegToTopo,
                double _dLeftEdgeAdjustElev,
                double _dRightEdgeAdjustElev,
                double _dLeftSubgradeAdjustElev,
                double _dRightSubgradeAdjustElev,
                ref IntPtr _aCutFillPoints,
                ref int _nNumCutFillPoints,
                ref IntPtr _aLeftCatchLines,
                ref int _nNumLeftCatchLines,
                ref IntPtr _aRightCatchLines,
                ref int _nNumRightCatchLines,
                ref IntPtr _aLeftCutFillLines,
                ref int _nNumLeftCutFillLines,
                ref IntPtr _aRightCutFillLines,
                ref int _nNumRightCutFillLines
            );

            /// <summary>
            /// Triangle pointers by ref, so native code can return its own arrays along with the
            /// new count.
            /// </summary>
            [DllImport("SitesDLLWrapper.dll", CharSet = CharSet.Unicode)]
            public static extern void epl_GenerateTrianglesFromTopo
            (
                String _strFileName,
                IntPtr _pPnts,
                int _nPointCount,
                ref IntPtr _aFirstTrianglePnts,
                ref IntPtr _aSecondTrianglePnts,
                ref IntPtr _aThirdTrianglePnts,
                ref int _nNumTriangles
            );
        }
        #endregion
    }
}
