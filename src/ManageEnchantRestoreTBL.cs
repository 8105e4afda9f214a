/*
 * Maps an exchange price to a restore cost. Rows loaded from a table file each cover a price range
 * and carry a cash cost, and TryGetData picks the row whose range holds the given price. GetCost
 * then applies an event discount percentage to that cost, rounding down with a floor of 1. The
 * rows sit in a list, not a dictionary, so they are checked in file order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnchantRestoreData {
   public EnchantRestoreData ( long minPrice, long maxPrice, int costCash ) {
      this.minPrice = minPrice;
      this.maxPrice = maxPrice;
      this.costCash = costCash;
   }

   /// <summary>
   /// 거래소 시세의 최소값($1當)
   /// </summary>
   public long minPrice { get; private set; }
   /// <summary>
   /// 거래소 시세의 최대값($1當)
   /// </summary>
   public long maxPrice { get; private set; }

   /// <summary>
   /// 복구 비용(심두)
   /// </summary>
   public int costCash { get; private set; }

   public int GetCost ( int evtRate ) {
      return GetCost ( this.costCash, evtRate );
   }

   public static int GetCost ( int tblCost, int evtRate ) {
      // For example, tblCost 30 and evtRate 50 give 30 × 0.5 = 15. With tblCost 1 and evtRate 50
      // the result is 0.5, floored to 0 and then raised to 1, so the cost is never below 1.
      float f = tblCost * ((100f - evtRate) / 100f);
      f = Mathf.Max ( Mathf.Floor ( f ), 1f );
      return (int)f;
   }
}

public class ManageEnchantRestoreTBL : Singleton<ManageEnchantRestoreTBL>, ITable {
   private List<EnchantRestoreData> lstData = new List<EnchantRestoreData>();

   public ManageEnchantRestoreTBL () {
      this.lstData = new List<EnchantRestoreData> ();
   }

   public override string ToString () {
      return string.Format ( "Count=<color=#FF0000>{0}</color>", this.lstData.Count );
   }

   public bool Initialize () {
      return this.LoadData ( ClientConfig.TableFilePath, ClientConfig.EnchantRestoreTableFile );
   }

   public void Destroy () {
      this.lstData.Clear ();
   }

   private bool LoadData ( string path, string file ) {
      TableReader tr = new TableReader ();
      if ( !tr.Open ( path, file, false ) )
         return false;
      try {
         string[] t;
         long minprice, maxprice;
         int costCash;
         bool retData = false;
         int index;

         while ( tr.ReadLine ( out t ) ) {
            index = 0;
            // Columns are read as minimum price, maximum price, then cash cost.
            minprice = long.Parse ( t[index++] );
            maxprice = long.Parse ( t[index++] );
            costCash = int.Parse ( t[index++] );

            this.lstData.Add ( new EnchantRestoreData ( minprice, maxprice, costCash ) );
         }
         retData = true;
         return retData;
      } catch ( Exception e ) {
         Debug.LogError(e.ToString());
         throw e;
      }
   }

   private EnchantRestoreData GetData ( long auctionPrice ) {
      foreach ( EnchantRestoreData data in this.lstData ) {
         // Both bounds are inclusive: with a row from 1000 to 4999, a price of 4999 matches and
         // 5000 does not. Where rows overlap, the earliest one in the file wins.
         if ( data.minPrice > auctionPrice || auctionPrice > data.maxPrice )
            continue;

         return data;
      }
      Debug.LogErrorFormat ( "EnchantRestoreData not extsst! _ owner={0}, auctionPrice={1}", Singleton<ManageEnchantRestoreTBL>.Inst.ToString (), auctionPrice );
      return null;
   }

   public static bool TryGetData ( long auctionPrice, out EnchantRestoreData data ) {
      data = Singleton<ManageEnchantRestoreTBL>.Inst.GetData ( auctionPrice );
      return data != null;
   }
}
