/*
 * Holds, for each enchant value, an additional success rate stored as an integer scaled by
 * 100,000,000. The rows are loaded once from a table file into a dictionary on the shared
 * instance. After Initialize has filled it, TryGetValue finds a row by enchant value.
 * Get_AdditionalRate turns the stored integer into a fraction and scales it up by an event
 * percentage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnchantEqualPlayerData {
   public readonly byte enchantValue;

   public readonly int additionalSuccessRate;
   public EnchantEqualPlayerData ( byte enchantValue, int additionalSuccessRate ) {
      this.enchantValue = enchantValue;
      this.additionalSuccessRate = additionalSuccessRate;
   }

   /// <summary>
   /// evtRate: 0~100
   /// </summary>
   public decimal Get_AdditionalRate ( int evtRate = 0 ) {
      // Computed in decimal. For example, additionalSuccessRate 5,000,000 and evtRate 20 give a
      // coefficient of 1.2 and a result of 5,000,000 / 100,000,000 × 1.2 = 0.06. An evtRate of 0
      // leaves the rate unscaled.
      decimal evtCoef = (new decimal ( evtRate ) + new decimal ( 100 )) / new decimal ( 100 );
      return new decimal ( this.additionalSuccessRate ) / new decimal ( 100000000 ) * evtCoef;
   }
}

public class ManageEnchantEqualPlayerTBL : Singleton<ManageEnchantEqualPlayerTBL>, ITable {
   private Dictionary<int, EnchantEqualPlayerData> dicData;// key: 강화수치

   public ManageEnchantEqualPlayerTBL () {
      this.dicData = new Dictionary<int, EnchantEqualPlayerData> ();
   }

   public override string ToString () {
      return string.Format ( "Count=<color=#FF0000>{0}</color>", this.dicData.Count );
   }

   public bool Initialize () {
      return this.LoadData ( ClientConfig.TableFilePath, ClientConfig.EnchantEqualPlayerTableFile );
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
         EnchantEqualPlayerData data;
         bool retData = false;
         int index;
         byte enchantValue;
         int additionalSuccessRate;

         while ( tr.ReadLine ( out t ) ) {
            index = 0;
            enchantValue = byte.Parse ( t[index++] );
            additionalSuccessRate = int.Parse ( t[index++] );

            data = new EnchantEqualPlayerData ( enchantValue, additionalSuccessRate );
            // A repeated enchant value makes Add throw, and the catch below logs and rethrows it.
            // Destroy must therefore run before Initialize is called again.
            this.dicData.Add ( data.enchantValue, data );
         }
         tr.Close ();
         retData = true;
         return retData;
      } catch (Exception e) {
         Debug.LogError(e.ToString());
         throw e;
      }
   }

   public static bool TryGetValue ( byte enchantValue, out EnchantEqualPlayerData data ) {
      if ( Singleton<ManageEnchantEqualPlayerTBL>.Inst.dicData == null ) {
         data = null;
         return false;
      }

      // The byte key widens to the dictionary's int key; returns false with null data when no row
      // exists.
      return Singleton<ManageEnchantEqualPlayerTBL>.Inst.dicData.TryGetValue ( enchantValue, out data );
   }
}
