/// <summary>
/// Holds one piece of a player's equipment. The tens digit of equipType classifies it by integer
/// division: values 10–19 count as batter gear and 20–29 as pitcher gear (23 / 10 = 2).
/// enum_EquipType casts the raw value to EquipType, and a setID above zero marks set equipment.
/// </summary>
public class PlayerEquipData 
{
	public int								uniqueID;

	public int								equipType;

	public int								grade;

	public int								position;

	public int								showing;

	public int								AIshowing;

	public int								partsItemLeft;

	public int								partsItemRight;

	public int								partsItemLeft_Guard;

	public int								partsItemRight_Guard;

	public int								transcendItemID;

	public int								setID;

	public AddStatData[]					addStat;

	public PlayerEquipData()
	{
		addStat						= new AddStatData[3];
	}

	public bool			isBatter
	{
		get 
		{ 
			return equipType / 10 == 1 ? true : false;
		}		
	}

	public bool			isPitcher
	{
		get 
		{ 
			return equipType / 10 == 2 ? true : false;
		}		
	}

	public EquipType	enum_EquipType
	{
		get 
		{ 
			return (EquipType)equipType;
		}		
	}

	public bool			isSetEquip
	{
		get 
		{ 
			return setID > 0 ? true : false;
		}		
	}
}
