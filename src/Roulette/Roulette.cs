/*
 * Holds roulette data: eight item slots tagged by type and checked for completeness, and an event
 * record carrying two probability-adjustment values.
 */
using UnityEngine;

namespace Roulette
{
    public class RouletteData
    {
        public eType type;
        public ItemUnitEx[] items;

        public RouletteData(eType type)
        {
            this.type = type;
            items = new ItemUnitEx[8];
        }

        /// <summary>
        /// False as soon as any slot is null or its item reports invalid, so a partly filled wheel
        /// fails.
        /// </summary>
        public bool isValid
        {
            get
            {
                var items = this.items;
                for (int i = 0; i < items.Length; i++)
                {
                    var data = items[i];
                    if (data == null || !data.isValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Empties the slots but keeps the eight-slot array, so isValid is false afterward.
        /// </summary>
        public void     Clear()
        {
            for(int i=0;i<items.Length;++i)
                items[i]    = null;
        }       
    }
    
    public class RouletteEventData
    {
        public eEventType     eventType;
        public float[]        addProbEventValue;
        
        
        public RouletteEventData()
        {
            // Starts with no event and two zero adjustment values.
            eventType               = eEventType.NONE;
            
            addProbEventValue = new float[2];
            for(int i=0; i<2; i++)
                addProbEventValue[i]    = 0f;
        }
    }
}
