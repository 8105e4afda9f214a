/*
 * Loads one row per enchant value, each with a material price and a maximum amount stored as
 * scaled integers, into a dictionary on the shared instance. Callers use TryGetData, which goes
 * through GetData; that logs an error for an absent enchant value before false is returned. The
 * two getters on a row turn the stored integers back into fractional values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnchantPerData {
   public readonly byte enchantValue;
   public readonly int materialPricePerValue;
   public readonly int maxPerValue;

   public EnchantPerData ( byte enchantValue, int materialPricePerValue, int maxPerValue ) {
      this.enchantValue = enchantValue;
      this.materialPricePerValue = materialPricePerValue;
      this.maxPerValue = maxPerValue;
   }

   public double Get_MaterialPricePerValue () {
      // Divides by 100 in float, then widens to double; for example, 250 becomes 2.5.
      return this.materialPricePerValue / 100f;
   }

   public double Get_MaxPerValue () {
      // Uses a scale of 100,000,000, so 50,000,000 becomes 0.5. Because the division is in float,
      // large values keep only about seven significant digits.
      return this.maxPerValue / 100000000f;
   }
}

public class ManageEnchantPerTBL : Singleton<ManageEnchantPerTBL>, ITable {

   private Dictionary<int, EnchantPerData> dicData;

   public ManageEnchantPerTBL () {
      this.dicData = new Dictionary<int, EnchantPerData> ();
   }

   public override string ToString () {
      return string.Format ( "Count=<color=#FF0000>{0}</color>", this.dicData.Count );
   }

   public bool Initialize () {
      return this.LoadData ( ClientConfig.TableFilePath, ClientConfig.EnchantPerTableFile );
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
         bool retData = false;
         int index;
         byte enchantValue;
         int materialPricePerValue;
         int maxPerValue;

         while ( tr.ReadLine ( out t ) ) {
            index = 0;
            // Columns are enchant value, material price and maximum. The enchant value must fit a
            // byte (0 to 255), or byte.Parse throws.
            enchantValue = byte.Parse ( t[index++] );
            materialPricePerValue = int.Parse ( t[index++] );
            maxPerValue = int.Parse ( t[index++] );

            EnchantPerData data = new EnchantPerData ( enchantValue, materialPricePerValue, maxPerValue );
            // A duplicate enchant value throws from Add; the catch logs and rethrows it.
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

   private EnchantPerData GetData ( byte enchantValue ) {
      EnchantPerData data = null;
      if ( !this.dicData.TryGetValue ( enchantValue, out data ) ) {
         Debug.LogErrorFormat ( "EnchantPerData not extsst! _ owner={0}, param={1}", Singleton<ManageEnchantPerTBL>.Inst.ToString (), enchantValue );
         return null;
      }
      return data;
   }

   public static bool TryGetData ( byte enchantValue, out EnchantPerData data ) {
      // Every miss is logged by GetData, so a missing row always gives an error log as well as
      // false.
      data = Singleton<ManageEnchantPerTBL>.Inst.GetData ( enchantValue );
      return data != null;
   }
}
