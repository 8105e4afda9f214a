/*
 * Wraps one owned equipment item and derives its table data in a chain: the item row comes from
 * ItemTBL, its effect value selects the equipment row, that row's grade selects the grade row, and
 * grade plus equip type select the parts row with the experience limits. Each derived getter falls
 * back to 0, null, "-" or EquipType.Max when its row is missing, so an item ID of 0 or less yields
 * an empty but usable object. Experience is stored raw and clamped on read. The static Compare
 * methods give sort orders built from grade, type, experience and unique ID.
 */
using System;

public class EquipBase
{
  /// <summary>
  /// Raw experience as set; reads go through exp, which caps it at the parts row's maximum.
  /// </summary>
  private int expReal;
  public int uniqueID { get; set; }
  public int playerUniqueID { get; set; }
  /// <summary>
  /// Equipped means linked to a player unique ID above zero.
  /// </summary>
  public bool isEquip => 0 < this.playerUniqueID;
  public ItemTBLData itemData { get; private set; }
  public int itemID => this.itemData == null ? 0 : this.itemData.uID;
  public int nameID => this.itemData == null ? 0 : this.itemData.itemName;
  public int itemEffValue => this.itemData == null ? 0 : this.itemData.itemEffectValue;
  public string gradeIcon => this.itemData == null ? string.Empty : this.itemData.equipGradeIamage;
  public bool isItem => this.itemData != null;
  public PlayerEquipData equipData { get; private set; }
  public int equipID => this.equipData == null ? 0 : this.equipData.uniqueID;
  public int equipType => this.equipData == null ? 0 : this.equipData.equipType;
  public EquipType enum_EquipType => this.equipData == null ? EquipType.Max : this.equipData.enum_EquipType;
  public int grade => this.equipData == null ? 0 : this.equipData.grade;
  public int setID => this.equipData == null ? 0 : this.equipData.setID;
  public bool isSetEquip => this.equipData != null && this.equipData.isSetEquip;
  public EquipGradeData gradeData { get; private set; }
  public string gradeName => this.gradeData == null ? "-" : this.gradeData.gradeName;
  public bool isTranscendMax => this.gradeData != null && this.gradeData.gradeEquipNext == 0;
  public EquipPartsGradeData partsData { get; private set; }
  public int maxExpPoint => this.partsData == null ? 0 : this.partsData.maxExpPoint;
  public int addExpPoint => this.partsData == null ? 0 : this.partsData.addExpPoint;
  public bool isPitcher => this.equipData.isPitcher;
  public bool isBatter => this.equipData.isBatter;
  public bool isEQData => this.equipData != null;
  /// <summary>
  /// Returns the smaller of stored and maximum experience, e.g. 150 stored with a maximum of 120
  /// reads as 120; without a parts row the maximum is 0.
  /// </summary>
  public int exp => this.maxExpPoint >= this.expReal ? this.expReal : this.maxExpPoint;
  public float expAmount => 0 >= this.exp || this.partsData == null ? 0.0f : (float) this.exp / this.partsData.maxExpPoint;
  /// <summary>
  /// GetExpPercent scales by powers of ten to the zero, so it simply truncates the ratio times 100:
  /// 30 of 120 gives 0.25 and then 25.
  /// </summary>
  public int expPrecent => this.GetExpPercent(this.expAmount);
  public byte transcend { get; set; }
  /// <summary>
  /// Ready to transcend once experience has reached the maximum and the grade row still names a
  /// next grade.
  /// </summary>
  public bool isTranscend => this.partsData != null && this.partsData.maxExpPoint <= this.exp && !this.isTranscendMax;
  public bool isValid => this.isItem && this.isEQData;

  public EquipBase(int _uID, int _itemID, int _exp = 0, byte _transcendCount = 0)
  {
    this.uniqueID = _uID;
    this.SetEquipBase(_itemID, _exp, _transcendCount);
  }

  public bool IsEqual(EquipBase item) => item.uniqueID == this.uniqueID && item.itemID == this.itemID;

  public void SetEquipBase(int _itemID, int _exp = 0, byte _transcendCount = 0)
  {
    this.SetItemID(_itemID);
    this.SetExp(_exp);
    this.transcend = _transcendCount;
  }

  private void SetItemID(int _itemID)
  {
    // Order matters: each setter reads the row set by the one before, so an invalid item ID clears
    // equipment, grade and parts data in turn.
    this.itemData = 0 >= _itemID ? null : ItemTBL.GetData(_itemID);
    this.SetEquipID(!this.isItem ? 0 : this.itemEffValue);
    this.SetEquipGrade();
    this.SetPartsData();
  }

  private void SetEquipID(int _equipID) => this.equipData = 0 >= _equipID ? null : EquipListTBL.GetData(_equipID);

  private void SetEquipGrade() => this.gradeData = 0 >= this.grade ? null : EquipGradeTBL.GetData(this.grade);

  private void SetPartsData() => this.partsData = 0 >= this.grade || 0 >= this.equipType ? null : EquipPartsGradeTBL.GetData(this.grade, this.equipType);

  private int GetExpPercent(float value) => (int) ((int) (value * (float) Math.Pow(10.0, 0.0) * 100f) * Math.Pow(10.0, 0.0));

  public void SetExp(int _exp) => this.expReal = _exp;

  public void SetTranscend(byte _transcend) => this.transcend = _transcend;

  public static int CompareLatest(EquipBase left, EquipBase right) => EquipBase.CompareUniqueID(left, right);

  /// <summary>
  /// Grade high to low, then equip type ascending, experience high to low, and unique ID ascending
  /// as the final tie-break.
  /// </summary>
  public static int CompareHigh(EquipBase left, EquipBase right)
  {
    int grade = EquipBase.CompareGrade(left, right);
    if (grade != 0)
      return grade;
    int equipType = EquipBase.CompareEquipType(left, right);
    if (equipType != 0)
      return equipType;
    int exp = EquipBase.CompareExp(left, right);
    return exp != 0 ? exp : EquipBase.CompareUniqueID(left, right);
  }

  /// <summary>
  /// Same as CompareHigh except the arguments to CompareGrade are swapped, so grade runs low to
  /// high.
  /// </summary>
  public static int CompareLow(EquipBase left, EquipBase right)
  {
    int grade = EquipBase.CompareGrade(right, left);
    if (grade != 0)
      return grade;
    int equipType = EquipBase.CompareEquipType(left, right);
    if (equipType != 0)
      return equipType;
    int exp = EquipBase.CompareExp(left, right);
    return exp != 0 ? exp : EquipBase.CompareUniqueID(left, right);
  }

  /// <summary>
  /// Type first, then grade high to low, experience high to low, unique ID ascending.
  /// </summary>
  public static int CompareType(EquipBase left, EquipBase right)
  {
    int equipType = EquipBase.CompareEquipType(left, right);
    if (equipType != 0 || (equipType = EquipBase.CompareGrade(left, right)) != 0 || (equipType = EquipBase.CompareExp(left, right)) != 0)
      return equipType;
    return EquipBase.CompareUniqueID(left, right);
  }

  /// <summary>
  /// Returns -1 when left has the higher grade, so a higher grade sorts first; it reads equipData
  /// on both items.
  /// </summary>
  private static int CompareGrade(EquipBase left, EquipBase right) => left.equipData.grade <= right.equipData.grade ? (left.equipData.grade >= right.equipData.grade ? 0 : 1) : -1;

  private static int CompareEquipType(EquipBase left, EquipBase right) => left.equipData.equipType <= right.equipData.equipType ? (left.equipData.equipType >= right.equipData.equipType ? 0 : -1) : 1;

  private static int CompareExp(EquipBase left, EquipBase right) => left.exp >= right.exp ? (left.exp <= right.exp ? 0 : -1) : 1;

  private static int CompareUniqueID(EquipBase left, EquipBase right) => left.uniqueID <= right.uniqueID ? (left.uniqueID >= right.uniqueID ? 0 : -1) : 1;
}
