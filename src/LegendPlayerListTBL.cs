/*
 * Loads the legend player table from a table file into a list with one row object per line, and
 * answers lookups on it through static methods that reach the single shared instance. Initialize
 * must run before any lookup, because only LoadData fills the list, and Destroy empties it.
 * Lookups by legend UID scan rows in file order. A player material ID is first mapped to a legend
 * UID through the legend material table.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegendPlayerListTBL : Singleton<LegendPlayerListTBL>, ITable {

   private List<LegendPlayerTBLData> lstData = new List<LegendPlayerTBLData>();

   public override string ToString () {
      return string.Format ( "item_upgrade Count=<color=#FF0000>{0}</color>", this.lstData.Count );
   } // ToString

   public bool Initialize () {
      return this.LoadData ( ClientConfig.TableFilePath, ClientConfig.LegendPlayerTableFile );
   } // Initialize

   public void Destroy () {
      this.lstData.Clear ();
   } // Destroy

   //================================================================================

   private bool LoadData ( string path, string file ) {
      TableReader tr = new TableReader ();
      if ( tr.Open ( path, file, false ) == false )
         return false;

      LegendPlayerTBLData data;
      string[] t;
      int index;

      // Each row must hold at least 13 columns, read in this fixed order. A missing or non-numeric
      // field throws out of LoadData, and rows added before it stay in the list.
      while ( tr.ReadLine ( out t ) == true ) {
         data = new LegendPlayerTBLData ();

         index = 0;

         data.legendUID = int.Parse ( t[index++] );
         data.playerID = int.Parse ( t[index++] );
         // The integer is cast to the enum without a range check, so an undefined number is kept
         // as it is.
         data.position = (LegendPlayerTBLData.Position)int.Parse ( t[index++] );
         data.hallOfFameYear = int.Parse ( t[index++] );
         data.hallOfFameYearRate = float.Parse ( t[index++] );
         data.mvpCount = int.Parse ( t[index++] );
         data.CyYoungCount = int.Parse ( t[index++] );
         data.goldGloveCount = int.Parse ( t[index++] );
         data.pomCount = int.Parse ( t[index++] );
         data.allStarCount = int.Parse ( t[index++] );
         data.retiredNumber = int.Parse ( t[index++] );
         data.desc = int.Parse ( t[index++] );
         data.releaseNo = int.Parse ( t[index++] );

         this.lstData.Add ( data );
      } // while

      tr.Close ();

      return true;
   } // LoadData

   /// <summary>
   /// Linear scan that returns the first row with a matching legend UID, or null. If the file
   /// repeats a UID, only the earliest row can be reached.
   /// </summary>
   public static LegendPlayerTBLData GetData ( int legendUID ) {
      if ( Singleton<LegendPlayerListTBL>.Inst.lstData == null ) {
         return null;
      }

      foreach ( LegendPlayerTBLData data in Singleton<LegendPlayerListTBL>.Inst.lstData ) {
         if ( legendUID == data.legendUID ) {
            return data;
         }
      }

      return null;
   }

   public static LegendPlayerTBLData GetDataByPlayerMaterial ( int playerMaterialID ) {
      if ( Singleton<LegendPlayerListTBL>.Inst.lstData == null ) {
         return null;
      }

      // Two-step lookup: a null from either table gives null.
      var material = LegendMaterialTBL.GetDataByPlayerID ( playerMaterialID );
      if ( material == null ) {
         return null;
      }

      return GetData ( material.legendUID );
   }

   public static List<LegendPlayerTBLData> GetDataList () {
      if ( Singleton<LegendPlayerListTBL>.Inst.lstData == null ) {
         return null;
      }

      // Returns the table's own list, so any change a caller makes is seen by every later lookup.
      return Singleton<LegendPlayerListTBL>.Inst.lstData;
   }

   public static List<LegendPlayerTBLData> GetDataListByReleaseNo ( int releaseNo ) {
      if ( Singleton<LegendPlayerListTBL>.Inst.lstData == null ) {
         return null;
      }

      // A new list on every call; it is empty, not null, when no row has this release number.
      List<LegendPlayerTBLData> result = new List<LegendPlayerTBLData> ();

      foreach ( LegendPlayerTBLData data in Singleton<LegendPlayerListTBL>.Inst.lstData ) {
         if ( data.releaseNo == releaseNo ) {
            result.Add ( data );
         }
      }

      return result;
   }
}
