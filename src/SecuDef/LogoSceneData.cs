using UnityEngine;
 
using System.Security.Cryptography;

using TalkPlusUnityHive;

namespace SecuDef
{
}
