/*
 * Writes and reads the multiplayer state structs (animation flags, health bars, enemies, floor
 * items and player data) to and from Mirror's NetworkWriter and NetworkReader. Each _Write method
 * has a matching _Read method that must consume the same fields in the same order and with the
 * same encodings, or every later field in the message is misread. Composite types nest calls, so
 * PlayerData drives the animation, health bar and floor item writers in turn. Arrays carry a
 * packed length prefix, with -1 meaning null, and readers check that length against the unread
 * bytes before allocating.
 */
using System.IO;
using Mirror;
namespace Mirror {
    public class GeneratedNetworkCode {
        /// <summary>
        /// Cheap sanity bound applied before allocating: every element needs at least one byte, so
        /// a length larger than the unread bytes cannot be valid. Example: a length of 1000 with 12
        /// bytes left throws instead of allocating 1000 elements. Passing the check does not prove
        /// the data is complete, and element reads can still run out later.
        /// </summary>
        private static void EnsureArrayLengthFits(NetworkReader reader, int length)
        {
            // every element occupies at least one byte in the remaining buffer
            if (length > reader.Length - reader.Position)
            {
                throw new EndOfStreamException("Array length " + length + " exceeds remaining data in " + reader);
            }
        }
        
        /// <summary>
        /// Writes RunSpeed as a float, then the seven flags as booleans; _ReadAnimationData must
        /// read them back in this order.
        /// </summary>
        public static void _WriteAnimationData_AMultiplayerObjectScript(NetworkWriter writer, AMultiplayerObjectScript.AnimationData value)
        {
            writer.WriteSingle(value.RunSpeed);
            writer.WriteBoolean(value.IsJump);
            writer.WriteBoolean(value.IsAttack);
            writer.WriteBoolean(value.IsBlock);
            writer.WriteBoolean(value.IsRoll);
            writer.WriteBoolean(value.IsDie);
            writer.WriteBoolean(value.IsDrink);
            writer.WriteBoolean(value.IsRest);
        }
        
        public static void _WriteArrayInt32_None(NetworkWriter writer, int[] value)
        {
            // A null array is written as length -1 with no elements, and the reader turns it back
            // into null. An empty array writes 0 and reads back as an empty array.
            if (value == null)
            {
                writer.WritePackedInt32(-1);
                return;
            }
            writer.WritePackedInt32(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                writer.WritePackedInt32(value[i]);
            }
        }
        
        /// <summary>
        /// Uses the same length prefix as the int array writer, but the elements are plain floats
        /// rather than packed ints.
        /// </summary>
        public static void _WriteArraySingle_None(NetworkWriter writer, float[] value)
        {
            if (value == null)
            {
                writer.WritePackedInt32(-1);
                return;
            }
            writer.WritePackedInt32(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                writer.WriteSingle(value[i]);
            }
        }
        
        /// <summary>
        /// Two variable-length arrays sit between the scalars, so the reader has to consume each
        /// array in full before it reads the values that follow.
        /// </summary>
        public static void _WriteAllHealthbarsData_AMultiplayerObjectScript(NetworkWriter writer, AMultiplayerObjectScript.AllHealthbarsData value)
        {
            _WriteArrayInt32_None(writer, value.AllBaseStatsArray);
            writer.WriteSingle(value.CurrentHealth);
            writer.WriteSingle(value.CurrentStamina);
            writer.WriteSingle(value.CurrentMana);
            _WriteArraySingle_None(writer, value.AllBuildupLevels);
            writer.WriteBoolean(value.IsFireActive);
            writer.WriteBoolean(value.IsIceActive);
            writer.WriteBoolean(value.IsPoisonActive);
        }
        
        /// <summary>
        /// Writes position, rotation and index first, then the full animation and health bar blocks
        /// through their own writers.
        /// </summary>
        public static void _WriteEnemyData_AMultiplayerObjectScript(NetworkWriter writer, AMultiplayerObjectScript.EnemyData value)
        {
            writer.WriteVector3(value.TheEnemyPosition);
            writer.WriteQuaternion(value.TheEnemyRotation);
            writer.WritePackedInt32(value.TheEnemyIndex);
            _WriteAnimationData_AMultiplayerObjectScript(writer, value.EnemyAnimationState);
            _WriteAllHealthbarsData_AMultiplayerObjectScript(writer, value.AllEnemyHealthbarsData);
        }
        
        /// <summary>
        /// Each element goes through the EnemyData writer, so an element's size on the wire varies
        /// with its nested arrays.
        /// </summary>
        public static void _WriteArrayEnemyData_None(NetworkWriter writer, AMultiplayerObjectScript.EnemyData[] value)
        {
            if (value == null)
            {
                writer.WritePackedInt32(-1);
                return;
            }
            writer.WritePackedInt32(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                _WriteEnemyData_AMultiplayerObjectScript(writer, value[i]);
            }
        }
        
        /// <summary>
        /// The strings and the GameObject reference go through Mirror's own writers; the field
        /// order must match _ReadInventoryMaterial_None exactly.
        /// </summary>
        public static void _WriteInventoryMaterial_None(NetworkWriter writer, InventoryMaterial value)
        {
            writer.WritePackedInt32(value.MaterialCount);
            writer.WriteSingle(value.MaterialWeight);
            writer.WriteSingle(value.MaterialSellValue);
            writer.WriteString(value.MaterialName);
            writer.WriteString(value.MaterialDescription);
            writer.WriteString(value.MaterialType);
            writer.WriteBoolean(value.IsDroppable);
            writer.WritePackedInt32(value.MaterialTextureID);
            writer.WriteGameObject(value.ThisMaterialsUIObject);
            writer.WritePackedInt32(value.ThisMaterialsIDInArray);
        }
        
        public static void _WriteFloorInteractablesData_AMultiplayerObjectScript(NetworkWriter writer, AMultiplayerObjectScript.FloorInteractablesData value)
        {
            writer.WriteVector3(value.ThePosition);
            writer.WriteQuaternion(value.TheRotation);
            writer.WritePackedInt32(value.TheInteractableID);
            _WriteInventoryMaterial_None(writer, value.TheMaterialInfo);
        }
        
        public static void _WriteArrayFloorInteractablesData_None(NetworkWriter writer, AMultiplayerObjectScript.FloorInteractablesData[] value)
        {
            if (value == null)
            {
                writer.WritePackedInt32(-1);
                return;
            }
            writer.WritePackedInt32(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                _WriteFloorInteractablesData_AMultiplayerObjectScript(writer, value[i]);
            }
        }
        
        /// <summary>
        /// The network ID comes last, after the floor item array, so any mismatch in an earlier
        /// nested block also corrupts this value.
        /// </summary>
        public static void _WritePlayerData_AMultiplayerObjectScript(NetworkWriter writer, AMultiplayerObjectScript.PlayerData value)
        {
            _WriteAnimationData_AMultiplayerObjectScript(writer, value.PlayerAnimationState);
            _WriteAllHealthbarsData_AMultiplayerObjectScript(writer, value.AllPlayerHealthbarsData);
            writer.WriteBoolean(value.IsPVPMode);
            writer.WriteBoolean(value.IsTradeMode);
            _WriteArrayFloorInteractablesData_None(writer, value.AllFloorInteractablesData);
            writer.WritePackedUInt32(value.ThisPlayersNetworkID);
        }
        
        /// <summary>
        /// Object initializer members are evaluated in the order written, which keeps these reads
        /// aligned with the writer's order.
        /// </summary>
        public static AMultiplayerObjectScript.AnimationData _ReadAnimationData_AMultiplayerObjectScript(NetworkReader reader)
        {
            return new AMultiplayerObjectScript.AnimationData
            {
                RunSpeed = reader.ReadSingle(),
                IsJump = reader.ReadBoolean(),
                IsAttack = reader.ReadBoolean(),
                IsBlock = reader.ReadBoolean(),
                IsRoll = reader.ReadBoolean(),
                IsDie = reader.ReadBoolean(),
                IsDrink = reader.ReadBoolean(),
                IsRest = reader.ReadBoolean()
            };
        }
        
        /// <summary>
        /// A negative length, which is the -1 null marker, returns null without reading any
        /// elements. Any length that passes the remaining-bytes check is allocated and filled one
        /// packed int at a time.
        /// </summary>
        public static int[] _ReadArrayInt32_None(NetworkReader reader)
        {
            int arrayLength = reader.ReadPackedInt32();
            if (arrayLength < 0)
            {
                return null;
            }
            EnsureArrayLengthFits(reader, arrayLength);
            int[] result = new int[arrayLength];
            for (int i = 0; i < arrayLength; i++)
            {
                result[i] = reader.ReadPackedInt32();
            }
            return result;
        }
        
        public static float[] _ReadArraySingle_None(NetworkReader reader)
        {
            int arrayLength = reader.ReadPackedInt32();
            if (arrayLength < 0)
            {
                return null;
            }
            EnsureArrayLengthFits(reader, arrayLength);
            float[] result = new float[arrayLength];
            for (int i = 0; i < arrayLength; i++)
            {
                result[i] = reader.ReadSingle();
            }
            return result;
        }
        
        /// <summary>
        /// Reads the int array, three floats, the float array and three flags, mirroring the
        /// writer. A null array on the wire becomes a null field.
        /// </summary>
        public static AMultiplayerObjectScript.AllHealthbarsData _ReadAllHealthbarsData_AMultiplayerObjectScript(NetworkReader reader)
        {
            return new AMultiplayerObjectScript.AllHealthbarsData
            {
                AllBaseStatsArray = _ReadArrayInt32_None(reader),
                CurrentHealth = reader.ReadSingle(),
                CurrentStamina = reader.ReadSingle(),
                CurrentMana = reader.ReadSingle(),
                AllBuildupLevels = _ReadArraySingle_None(reader),
                IsFireActive = reader.ReadBoolean(),
                IsIceActive = reader.ReadBoolean(),
                IsPoisonActive = reader.ReadBoolean()
            };
        }
        
        public static AMultiplayerObjectScript.EnemyData _ReadEnemyData_AMultiplayerObjectScript(NetworkReader reader)
        {
            return new AMultiplayerObjectScript.EnemyData
            {
                TheEnemyPosition = reader.ReadVector3(),
                TheEnemyRotation = reader.ReadQuaternion(),
                TheEnemyIndex = reader.ReadPackedInt32(),
                EnemyAnimationState = _ReadAnimationData_AMultiplayerObjectScript(reader),
                AllEnemyHealthbarsData = _ReadAllHealthbarsData_AMultiplayerObjectScript(reader)
            };
        }
        
        /// <summary>
        /// The length is checked only against a one-byte-per-element lower bound, even though each
        /// EnemyData takes many more bytes to read.
        /// </summary>
        public static AMultiplayerObjectScript.EnemyData[] _ReadArrayEnemyData_None(NetworkReader reader)
        {
            int arrayLength = reader.ReadPackedInt32();
            if (arrayLength < 0)
            {
                return null;
            }
            EnsureArrayLengthFits(reader, arrayLength);
            AMultiplayerObjectScript.EnemyData[] result = new AMultiplayerObjectScript.EnemyData[arrayLength];
            for (int i = 0; i < arrayLength; i++)
            {
                result[i] = _ReadEnemyData_AMultiplayerObjectScript(reader);
            }
            return result;
        }
        
        /// <summary>
        /// Uses separate assignments instead of an initializer, so the statement order alone keeps
        /// the reads aligned with _WriteInventoryMaterial_None.
        /// </summary>
        public static InventoryMaterial _ReadInventoryMaterial_None(NetworkReader reader)
        {
            InventoryMaterial _InventoryMaterial = new InventoryMaterial();
            _InventoryMaterial.MaterialCount = reader.ReadPackedInt32();
            _InventoryMaterial.MaterialWeight = reader.ReadSingle();
            _InventoryMaterial.MaterialSellValue = reader.ReadSingle();
            _InventoryMaterial.MaterialName = reader.ReadString();
            _InventoryMaterial.MaterialDescription = reader.ReadString();
            _InventoryMaterial.MaterialType = reader.ReadString();
            _InventoryMaterial.IsDroppable = reader.ReadBoolean();
            _InventoryMaterial.MaterialTextureID = reader.ReadPackedInt32();
            _InventoryMaterial.ThisMaterialsUIObject = reader.ReadGameObject();
            _InventoryMaterial.ThisMaterialsIDInArray = reader.ReadPackedInt32();
            return _InventoryMaterial;
        }
        
        public static AMultiplayerObjectScript.FloorInteractablesData _ReadFloorInteractablesData_AMultiplayerObjectScript(NetworkReader reader)
        {
            return new AMultiplayerObjectScript.FloorInteractablesData
            {
                ThePosition = reader.ReadVector3(),
                TheRotation = reader.ReadQuaternion(),
                TheInteractableID = reader.ReadPackedInt32(),
                TheMaterialInfo = _ReadInventoryMaterial_None(reader)
            };
        }
        
        public static AMultiplayerObjectScript.FloorInteractablesData[] _ReadArrayFloorInteractablesData_None(NetworkReader reader)
        {
            int arrayLength = reader.ReadPackedInt32();
            if (arrayLength < 0)
            {
                return null;
            }
            EnsureArrayLengthFits(reader, arrayLength);
            AMultiplayerObjectScript.FloorInteractablesData[] result = new AMultiplayerObjectScript.FloorInteractablesData[arrayLength];
            for (int i = 0; i < arrayLength; i++)
            {
                result[i] = _ReadFloorInteractablesData_AMultiplayerObjectScript(reader);
            }
            return result;
        }
        
        /// <summary>
        /// Top-level reader for one player's state. It consumes the whole nested layout written by
        /// _WritePlayerData_AMultiplayerObjectScript, ending with the network ID.
        /// </summary>
        public static AMultiplayerObjectScript.PlayerData _ReadPlayerData_AMultiplayerObjectScript(NetworkReader reader)
        {
            return new AMultiplayerObjectScript.PlayerData
            {
                PlayerAnimationState = _ReadAnimationData_AMultiplayerObjectScript(reader),
                AllPlayerHealthbarsData = _ReadAllHealthbarsData_AMultiplayerObjectScript(reader),
                IsPVPMode = reader.ReadBoolean(),
                IsTradeMode = reader.ReadBoolean(),
                AllFloorInteractablesData = _ReadArrayFloorInteractablesData_None(reader),
                ThisPlayersNetworkID = reader.ReadPackedUInt32()
            };
        }
    }
}
