using UnityEngine;

public class EnchantTrainerData {
   /// <summary>
   /// Max is one past Grade_S.
   /// </summary>
   public enum Grade : int {
      Grade_C = 1, //Grade = 1
      Grade_B = 2, //Grade = 2
      Grade_A = 3, //Grade = 3
      Grade_S = 4, //Grade = 4
      Max     = 5,
   }

   // 퍼 단위로 쓰이는 기준값
   public const float BASE_PERCENTILE = 100000000f; //퍼센티지 계산시 쓰이는 단위 (퍼 단위)

   public EnchantTrainerData ( int itemUid, byte grade, int value ) {
      this.itemId = itemUid;
      this.grade = grade;
      this.value = value;
   }

   public int itemId {
      get;
      private set;
   }

   public byte grade {
      get;
      private set;
   }

   public int value {
      get;
      private set;
   }

   /// <summary>
   /// value is in units of 1/100,000,000. ratio is a percentage: 25,000,000 gives 25.
   /// </summary>
   public float ratio {
      get {
         return ( this.value / BASE_PERCENTILE ) * 100;
      }
   }
}
