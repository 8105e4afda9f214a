using UnityEngine;
 
using System.Security.Cryptography;


namespace SecuDef
{
}
