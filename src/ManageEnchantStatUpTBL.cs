/*
 * Loads, for each enchant value, the stat increases for that level: seven batter values, eight
 * pitch entries of four values each, and three pitcher values. Each table line is read left to
 * right into these arrays and stored in a dictionary keyed by enchant value. GetData reads that
 * dictionary after Initialize, and a missing level is logged and returned as null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EnchantStatUpData {
   public int enchantValue;
   public int[] statEnchantBatter = new int[7];
   /// <summary>
   /// The entries start as null; LoadData creates each element.
   /// </summary>
   public PlayerPitchStat[] statEnchatPitch = new PlayerPitchStat[8];
   public int[] statEnchantPitcher = new int[3];
}

public class ManageEnchantStatUpTBL : Singleton<ManageEnchantStatUpTBL>, ITable {
   private Dictionary<int, EnchantStatUpData> dicData;

   public ManageEnchantStatUpTBL () {
      this.dicData = new Dictionary<int, EnchantStatUpData> ();
   }

   public override string ToString () {
      return string.Format ( "Count=<color=#FF0000>{0}</color>", this.dicData.Count );
   }

   public bool Initialize () {
      return this.LoadData ( ClientConfig.TableFilePath, ClientConfig.EnchantStatUpTableFile );
   }

   public void Destroy () {
      this.dicData.Clear ();
   }

   private bool LoadData ( string path, string file ) {
      TableReader tr = new TableReader ();
      if ( !tr.Open ( path, file, false ) )
         return false;
      try {
         string[] t;
         EnchantStatUpData data;
         bool retData = false;
         int index;
         int i;
         int j;

         // Each row needs 1 + 7 + 8 × 4 + 3 = 43 columns in exactly this order. Fewer columns
         // throw IndexOutOfRangeException, which is logged and rethrown.
         while ( tr.ReadLine ( out t ) ) {
            data = new EnchantStatUpData ();

            index = 0;
            // Parsed as a byte, so a level outside 0 to 255 throws even though the field is an
            // int.
            data.enchantValue = byte.Parse ( t[index++] );

            //----

            for ( i = 0; i < 7; ++i ) {
               data.statEnchantBatter[i] = int.Parse ( t[index++] );
            }

            //----

            for ( i = 0; i < 8; ++i ) {
               data.statEnchatPitch[i] = new PlayerPitchStat ();
               for ( j = 0; j < 4; ++j ) {
                  data.statEnchatPitch[i].pitchStat[j] = int.Parse ( t[index++] );
               }
               // Only the first four slots come from the file; slot 4 is set to -1 for every pitch
               // entry.
               data.statEnchatPitch[i].pitchStat[4] = -1;
            }

            //----

            for ( i = 0; i < 3; ++i ) {
               data.statEnchantPitcher[i] = int.Parse ( t[index++] );
            }

            //----

            this.dicData.Add ( data.enchantValue, data );
         }
         tr.Close ();
         retData = true;
         return retData;
      } catch ( Exception e ) {
         Debug.LogError(e.ToString());
         throw e;
      }
   }

   public static EnchantStatUpData GetData ( int enchantValue ) {
      EnchantStatUpData data = null;
      if ( !Singleton<ManageEnchantStatUpTBL>.Inst.dicData.TryGetValue ( enchantValue, out data ) ) {
         Debug.LogErrorFormat ( "EnchantStatUpData not extsst! _ owner={0}, param={1}", Singleton<ManageEnchantStatUpTBL>.Inst.ToString (), enchantValue );
         return null;
      }
      return data;
   }
}
