/*
 * Stores profile and intersection data keyed by station and decides when two such records are
 * equal or which comes first. ProfileContainer pairs a station with an ordered point list.
 * IntersectionContainer groups profiles with a usage setting, a starting flag and optional left
 * and right offset legs. IntersectionContainer.IsEqual checks its scalar fields, then compares
 * profiles pairwise through ProfileContainer.IsEqual. IntersectionContainerComparer orders
 * intersections by the station of their first or last profile.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
   /// <summary>
   /// One station value plus the points that belong to it; a new instance starts at station 0.0
   /// with an empty, non-null list.
   /// </summary>
   public class ProfileContainer
   {
       private double                   m_Station;
       private List<Eps_Point>          m_PointList;

       public ProfileContainer()
       {
           m_Station = 0.0;
           m_PointList = new List<Eps_Point>();
       }

       public double Station
       {
           get { return m_Station; }
           set { m_Station = value; }
       }

       public List<Eps_Point> Points
       {
           get { return m_PointList; }
           set { m_PointList = value; }
       }

       /// <summary>
       /// another must not be null, because its Station is read first; a station mismatch returns
       /// before any point is examined.
       /// </summary>
       public bool IsEqual(ProfileContainer another)
       {
           if( !RevitDefines.EQ(this.Station, another.Station) )
           {
               return false;
           }
           
           // An exactly-one-null pair of lists is unequal, while two null lists count as equal, so
           // the Count check below only ever sees two non-null lists.
           if( ( Points == null && another.Points != null ) ||
               ( Points != null && another.Points == null ) )
           {
               return false;
           }

           if( Points == null && another.Points == null )
           {
               return true;
           }
           
           if( Points.Count != another.Points.Count )
           {
               return false;
           }

           // Points are matched by index, so the same points in a different order make the
           // profiles unequal.
           for( int ix = 0; ix < Points.Count; ++ix )
           {
               if (!Points[ix].IsEqual(another.Points[ix]))
               {
                   return false;
               }
           }

           return true;
       }
   }

   public class IntersectionContainer
   {
       private List<ProfileContainer>       m_ProfileList;
       private bool                         m_bStartingIntersection;
       private ProfileUsage                 m_ProfileUsage;

       private Eps_Leg                           m_RightOffsetLeg;
       private Eps_Leg                           m_LeftOffsetLeg;

       public IntersectionContainer()
       {
           m_ProfileUsage = ProfileUsage.EntireProfile;
           m_bStartingIntersection = true;
           m_ProfileList = new List<ProfileContainer>();
           m_RightOffsetLeg = null;
           m_LeftOffsetLeg = null;
       }

       public ProfileUsage ProfileUsage
       {
           get { return m_ProfileUsage; }
           set { m_ProfileUsage = value; }
       }

       public bool StartingIntersection
       {
           get { return m_bStartingIntersection; }
           set { m_bStartingIntersection = value; }
       }

       /// <summary>
       /// if there is only one profile in the list it is the primary profile
       /// The second profile that goes into the profile list would be the secondary profile.
       /// </summary>
       public List<ProfileContainer> Profiles
       {
           get { return m_ProfileList; }
           set { m_ProfileList = value; }
       }

       public Eps_Leg RightOffsetLeg
       {
           get { return m_RightOffsetLeg; }
           set { m_RightOffsetLeg = value; }
       }

       public Eps_Leg LeftOffsetLeg
       {
           get { return m_LeftOffsetLeg; }
           set { m_LeftOffsetLeg = value; }
       }

       public bool IsEqual(IntersectionContainer another)
       {
           // another must not be null. The && chain short-circuits, so profiles are compared only
           // when usage and starting flag already match. Each offset leg is equal when both sides
           // are null, or when both are set and Eps_Leg.IsEqual agrees.
           return this.ProfileUsage == another.ProfileUsage &&
                  this.StartingIntersection == another.StartingIntersection &&
                  IsProfileEqual(Profiles, another.Profiles) &&
                  (this.LeftOffsetLeg == null ? another.LeftOffsetLeg == null : another.LeftOffsetLeg != null && this.LeftOffsetLeg.IsEqual(another.LeftOffsetLeg)) &&
                  (this.RightOffsetLeg == null ? another.RightOffsetLeg == null : another.RightOffsetLeg != null && this.RightOffsetLeg.IsEqual(another.RightOffsetLeg));
       }

       /// <summary>
       /// Unlike ProfileContainer.IsEqual, this reads Count directly, so both lists must be
       /// non-null; order matters because profiles are compared index by index.
       /// </summary>
       private bool IsProfileEqual(List<ProfileContainer> first, List<ProfileContainer> second)
       {
           if (first.Count != second.Count)
           {
               return false;
           }

           for (int ix = 0; ix < first.Count; ++ix)
           {
               if (!first[ix].IsEqual(second[ix]))
               {
                   return false;
               }
           }

           return true;
       }
   }

   public class IntersectionContainerComparer : IComparer<IntersectionContainer>
   {
       private bool m_bDecendingValues;
       /// <summary>
       /// The constructor always overwrites this: true orders by the first profile's station, false
       /// by the last profile's.
       /// </summary>
       private bool m_bCompareFirstStations = true;
       //
       public IntersectionContainerComparer(bool _bCompareFirstStations)
       {
           m_bCompareFirstStations = _bCompareFirstStations; 
       }

       /// <summary>
       /// Example: A has stations 10 and 50, B has 20 and 30; comparing first stations puts A
       /// before B (10 &lt; 20), while comparing last stations puts B before A (30 &lt; 50).
       /// </summary>
       int IComparer<IntersectionContainer>.Compare(IntersectionContainer first, IntersectionContainer second)
       {
           int ret = 0;
           if (first != null && first.Profiles != null && first.Profiles.Count > 0)
           {
               if (second != null && second.Profiles != null && second.Profiles.Count > 0)
               {
                   if (m_bCompareFirstStations)
                   {
                       ret = first.Profiles[0].Station.CompareTo(second.Profiles[0].Station);
                   }
                   else
                   {
                       ret = first.Profiles[first.Profiles.Count - 1].Station.CompareTo(second.Profiles[second.Profiles.Count - 1].Station);
                   }
               }
               else
               {
                   // A container that is null or has no profiles sorts after any container that
                   // has at least one profile.
                   ret = -1;
               }
           }
           else
           {
               // When neither side has profiles, ret stays 0 and the two compare as equal.
               if (second != null && second.Profiles != null && second.Profiles.Count > 0)
               {
                   ret = 1;
               }
           }

           if (m_bDecendingValues)
           {
               ret = -(ret);
           }

           return ret;
       }
   }
}
