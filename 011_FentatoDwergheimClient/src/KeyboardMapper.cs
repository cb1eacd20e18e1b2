/*
 * Keeps the client's key bindings: a working table from each KeyboardCommand to up to two key
 * codes with display strings, loaded from stored options and merged with a built-in default table.
 * Edits go through the set and clear methods, IsValid and FirstConflict look for a code shared by
 * two commands, and Save writes the table through OptionsStoring only when no conflict exists. A
 * snapshot taken at construction and after each successful save is the baseline for IsDirty and
 * RestoreOriginal. A key code is a 16-bit value with modifier bits ORed onto a base key, and 0
 * means unbound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Collectionspace;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.UI;
using Keys = Fentato.UI.Keys;

namespace Fentato.Dwergheim.Client
{
  public class KeyboardMapper : KeyboardMapping
  {
    /// <summary>
    /// Built-in bindings. Movement commands also get arrow keys as secondary codes. Chords such as
    /// Ctrl+Shift+A are packed by ModifiedKeyFromKeyList, and the strings are what GetDisplay
    /// shows.
    /// </summary>
    private static readonly Dictionary<KeyboardCommand, KeyCommandMap> DefaultKeyCommandMaps =
      new Dictionary<KeyboardCommand, KeyCommandMap>
      {
        {KeyboardCommand.Targeting, new KeyCommandMap(KeyboardCommand.Targeting, (uint) Keys.Space, "Space")},
        {KeyboardCommand.CloseDialogs, new KeyCommandMap(KeyboardCommand.CloseDialogs, (uint) Keys.Enter, "Enter")},
        {KeyboardCommand.CastSlot1Spell, new KeyCommandMap(KeyboardCommand.CastSlot1Spell, (uint) Keys.Num1, "1")},
        {KeyboardCommand.CastSlot2Spell, new KeyCommandMap(KeyboardCommand.CastSlot2Spell, (uint) Keys.Num2, "2")},
        {KeyboardCommand.CastSlot3Spell, new KeyCommandMap(KeyboardCommand.CastSlot3Spell, (uint) Keys.Num3, "3")},
        {KeyboardCommand.CastSlot4Spell, new KeyCommandMap(KeyboardCommand.CastSlot4Spell, (uint) Keys.Num4, "4")},
        {KeyboardCommand.FleeHastenMode, new KeyCommandMap(KeyboardCommand.FleeHastenMode, (uint) Keys.Escape, "Escape")},
        {KeyboardCommand.TabTarget, new KeyCommandMap(KeyboardCommand.TabTarget, (uint) Keys.Tab, "Tab")},
        {
          KeyboardCommand.MoveForward,
          new KeyCommandMap(KeyboardCommand.MoveForward, (uint) Keys.W, "W", (uint) Keys.Up, "Up")
        },
        {
          KeyboardCommand.MoveLeft,
          new KeyCommandMap(KeyboardCommand.MoveLeft, (uint) Keys.A, "A", (uint) Keys.Left, "Left")
        },
        {
          KeyboardCommand.MoveBackward,
          new KeyCommandMap(KeyboardCommand.MoveBackward, (uint) Keys.S, "S", (uint) Keys.Down, "Down")
        },
        {
          KeyboardCommand.MoveRight,
          new KeyCommandMap(KeyboardCommand.MoveRight, (uint) Keys.D, "D", (uint) Keys.Right, "Right")
        },
        {KeyboardCommand.StrafeLeft, new KeyCommandMap(KeyboardCommand.StrafeLeft, (uint) Keys.Q, "Q")},
        {KeyboardCommand.StrafeRight, new KeyCommandMap(KeyboardCommand.StrafeRight, (uint) Keys.E, "E")},
        {KeyboardCommand.CameraZoomIn, new KeyCommandMap(KeyboardCommand.CameraZoomIn, (uint) Keys.Add, "+")},
        {KeyboardCommand.CameraZoomOut, new KeyCommandMap(KeyboardCommand.CameraZoomOut, (uint) Keys.Subtract, "-")},
        {KeyboardCommand.CameraFirstPerson, new KeyCommandMap(KeyboardCommand.CameraFirstPerson, (uint) Keys.Divide, "/")},
        {KeyboardCommand.HelpMessage, new KeyCommandMap(KeyboardCommand.HelpMessage, (uint) Keys.F1, "F1")},
        {KeyboardCommand.RandomCry, new KeyCommandMap(KeyboardCommand.RandomCry, (uint) Keys.R, "R")},
        {KeyboardCommand.Gossip, new KeyCommandMap(KeyboardCommand.Gossip, (uint) Keys.G, "G")},
        {KeyboardCommand.Follow, new KeyCommandMap(KeyboardCommand.Follow, (uint) Keys.F, "F")},
        {KeyboardCommand.ViewKey, new KeyCommandMap(KeyboardCommand.ViewKey, (uint) Keys.V, "V")},
        {KeyboardCommand.Travel, new KeyCommandMap(KeyboardCommand.Travel, (uint) Keys.H, "H")},
        {KeyboardCommand.Track, new KeyCommandMap(KeyboardCommand.Track, (uint) Keys.T, "T")},
        {KeyboardCommand.AssignTracker, new KeyCommandMap(KeyboardCommand.AssignTracker, (uint) Keys.Y, "Y")},
        {KeyboardCommand.ConsoleShowHide, new KeyCommandMap(KeyboardCommand.ConsoleShowHide, (uint) Keys.Apostrophy, "`")},
        {KeyboardCommand.GameLog, new KeyCommandMap(KeyboardCommand.GameLog, (uint) Keys.Z, "Z")},
        {KeyboardCommand.ActionSkills, new KeyCommandMap(KeyboardCommand.ActionSkills, (uint) Keys.C, "C")},
        {
          KeyboardCommand.BeginSay,
          new KeyCommandMap(KeyboardCommand.BeginSay, (uint) ModifiedKeyFromKeyList(new List<Keys> {Keys.Shift, Keys.Backslash}), "Shift+\\")
        },
        {KeyboardCommand.Slash, new KeyCommandMap(KeyboardCommand.Slash, (uint) Keys.Backslash, "\\")},
        {
          KeyboardCommand.SelectAllNames,
          new KeyCommandMap(KeyboardCommand.SelectAllNames, (uint) ModifiedKeyFromKeyList(new List<Keys> {Keys.Control, Keys.A}), "Ctrl+A")
        },
        {
          KeyboardCommand.TopFiveNames,
          new KeyCommandMap(KeyboardCommand.TopFiveNames, (uint) ModifiedKeyFromKeyList(new List<Keys> {Keys.Control, Keys.Shift, Keys.A}), "Ctrl+Shift+A")
        },
        {KeyboardCommand.Buy, new KeyCommandMap(KeyboardCommand.Buy, (uint) Keys.B, "B")},
        {KeyboardCommand.Sell, new KeyCommandMap(KeyboardCommand.Sell, (uint) Keys.X, "X")},
        {KeyboardCommand.ToggleOutlawMode, new KeyCommandMap(KeyboardCommand.ToggleOutlawMode, (uint) ModifiedKeyFromKeyList(new List<Keys> {Keys.Shift, Keys.Apostrophy}), "Shift+`")},
      };

    private readonly OptionsStoring storage;
    /// <summary>
    /// Used by the constructor and RestoreDefaults. The public constructor passes the static table,
    /// and the internal one lets another table be supplied.
    /// </summary>
    private readonly Dictionary<KeyboardCommand, KeyCommandMap> defaultKeyCommandMaps;

    /// <summary>
    /// Working table that the set and clear methods edit and that Save persists.
    /// </summary>
    private Dictionary<KeyboardCommand, KeyCommandMap> keyCommandMaps;
    /// <summary>
    /// Baseline for IsDirty and RestoreOriginal. It is replaced only at construction and after a
    /// successful Save.
    /// </summary>
    private Dictionary<KeyboardCommand, KeyCommandMap> originalKeyCommandMaps;

    public KeyboardMapper(OptionsStoring storage) : this(storage, DefaultKeyCommandMaps)
    {
    }

    internal KeyboardMapper(OptionsStoring storage, Dictionary<KeyboardCommand, KeyCommandMap> defaultKeyCommandMaps)
    {
      this.storage = storage;
      this.defaultKeyCommandMaps = defaultKeyCommandMaps;
      var keyCommandMaps = storage.LoadKeyboardMapping();
      // With nothing stored, the working table starts as a clone of the defaults.
      if (keyCommandMaps == null || keyCommandMaps.Count == 0)
      {
        this.keyCommandMaps = defaultKeyCommandMaps.CloneDictionaryCloningValues();
      }
      else
      {
        this.keyCommandMaps = new Dictionary<KeyboardCommand, KeyCommandMap>(keyCommandMaps.Count);
        foreach (var keyCommandMap in keyCommandMaps)
        {
          // Stored entries for obsolete commands are dropped. Dictionary.Add throws if the stored
          // list names the same command twice.
          if (!keyCommandMap.Command.IsObsolete())
          {
            this.keyCommandMaps.Add(keyCommandMap.Command, keyCommandMap);
          }
        }

        // Gathers every code already bound by the stored entries. Zero is removed because it marks
        // an unbound slot and must not block anything.
        var setOfKeys = new HashSet<uint>(this.keyCommandMaps.Values.SelectMany(map => new[] {map.PrimaryKey, map.SecondaryKey}));
        setOfKeys.Remove(0);
        
        foreach (var kbCommand in defaultKeyCommandMaps.Keys)
        {
          // Keys are zeroed on the Clone() result, not on the entry in defaultKeyCommandMaps.
          var keyCommandMap = (KeyCommandMap)defaultKeyCommandMaps[kbCommand].Clone();
          // A default command missing from storage is added, but any default code the user already
          // bound elsewhere is cleared. For example, if storage binds Gossip to H and lacks
          // Travel, Travel's default H is found in setOfKeys, so Travel is added unbound.
          if (!this.keyCommandMaps.ContainsKey(kbCommand))
          {
            if (setOfKeys.Contains(keyCommandMap.PrimaryKey))
            {
              keyCommandMap.PrimaryKey = 0;
              keyCommandMap.PrimaryKeyString = "";              
            }
            if (setOfKeys.Contains(keyCommandMap.SecondaryKey))
            {
              keyCommandMap.SecondaryKey = 0;
              keyCommandMap.SecondaryKeyString = "";              
            }
            this.keyCommandMaps.Add(kbCommand, keyCommandMap);
          }
        }
      }

      originalKeyCommandMaps = this.keyCommandMaps.CloneDictionaryCloningValues();
    }

    public KeyboardCommandDisplay GetDisplay(KeyboardCommand keyboardCommand)
    {
      // The indexer throws KeyNotFoundException for a command with no entry.
      var keys = keyCommandMaps[keyboardCommand];
      return new KeyboardCommandDisplay(keyboardCommand, keys.PrimaryKeyString, keys.SecondaryKeyString);
    }

    /// <summary>
    /// Builds the code-to-command lookup, skipping unbound slots. Dictionary.Add throws if two
    /// slots carry the same code, which is the case IsValid and Save reject.
    /// </summary>
    public Dictionary<ushort, KeyboardCommand> KeyBindings()
    {
      var result = new Dictionary<ushort, KeyboardCommand>();
      foreach (var keyCommandMap in keyCommandMaps)
      {
        if (keyCommandMap.Value.PrimaryKey != 0)
        {
          result.Add((ushort)keyCommandMap.Value.PrimaryKey, keyCommandMap.Key);
        }

        if (keyCommandMap.Value.SecondaryKey != 0)
        {
          result.Add((ushort)keyCommandMap.Value.SecondaryKey, keyCommandMap.Key);
        }
      }

      return result;
    }

    public void SetPrimaryKey(KeyboardCommand command, List<Keys> keys, string stringRepresentation)
    {
      // FleeHastenMode's primary key is fixed, so the call is silently ignored for it.
      if (!this.CanReassignPrimaryKey(command))
      {
        return;
      }
      
      // Creates an entry for a command not yet in the table.
      var map = NewOrExistingMap(command);
      var modifiedKey = ModifiedKeyFromKeyList(keys);
      map.PrimaryKey = modifiedKey;
      map.PrimaryKeyString = stringRepresentation;
    }

    /// <summary>
    /// Unlike the primary key, the secondary key has no reassignment guard.
    /// </summary>
    public void SetSecondaryKey(KeyboardCommand command, List<Keys> keys, string stringRepresentation)
    {
      var map = NewOrExistingMap(command);
      var modifiedKey = ModifiedKeyFromKeyList(keys);
      map.SecondaryKey = modifiedKey;
      map.SecondaryKeyString = stringRepresentation;
    }

    public bool IsValid()
    {
      var commands = keyCommandMaps.Keys.ToList();
      // Compares each unordered pair of distinct commands once (j > i). A nonzero code of the
      // first map that matches either code of the second is a conflict.
      for (var i = 0; i < commands.Count; ++i)
      {
        var firstCommand = commands[i];
        var firstMap = keyCommandMaps[firstCommand];
        for (var j = i + 1; j < commands.Count; ++j)
        {
          var secondCommand = commands[j];
          var secondMap = keyCommandMaps[secondCommand];
          
          if ((firstMap.PrimaryKey != 0 && 
               (firstMap.PrimaryKey == secondMap.PrimaryKey || firstMap.PrimaryKey == secondMap.SecondaryKey)) ||
              (firstMap.SecondaryKey != 0 &&
               (firstMap.SecondaryKey == secondMap.PrimaryKey || firstMap.SecondaryKey == secondMap.SecondaryKey)))
          {
            return false;
          }
        }
      }
      
      return true;
    }

    /// <summary>
    /// Applies the same pair test as IsValid, but returns a message for the first clash in the
    /// order of keyCommandMaps.Keys, such as "W is bound to both ... and ...". Returns an empty
    /// string when there is none.
    /// </summary>
    public string FirstConflict()
    {
      var commands = keyCommandMaps.Keys.ToList();
      for (var i = 0; i < commands.Count; ++i)
      {
        var firstCommand = commands[i];
        var firstMap = keyCommandMaps[firstCommand];
        for (var j = i + 1; j < commands.Count; ++j)
        {
          var secondCommand = commands[j];
          var secondMap = keyCommandMaps[secondCommand];

          if (firstMap.PrimaryKey != 0)
          {
            if (firstMap.PrimaryKey == secondMap.PrimaryKey || firstMap.PrimaryKey == secondMap.SecondaryKey)
            {
              return firstMap.PrimaryKeyString + " is bound to both " + firstCommand.DisplayString() + " and " +
                     secondCommand.DisplayString();
            }
          }

          if (firstMap.SecondaryKey != 0)
          {
            if (firstMap.SecondaryKey == secondMap.SecondaryKey || firstMap.SecondaryKey == secondMap.PrimaryKey)
            {
              return firstMap.SecondaryKeyString + " is bound to both " + firstCommand.DisplayString() + " and " +
                     secondCommand.DisplayString();
            }
          }
        }
      }

      return string.Empty;
    }

    public void ClearPrimaryKey(KeyboardCommand command)
    {
      if (!this.CanReassignPrimaryKey(command))
      {
        return;
      }

      // A command with no entry is left alone. Clearing sets code 0 and an empty string, the same
      // form used for unbound slots in the constructor.
      if (keyCommandMaps.TryGetValue(command, out var keyCommandMap))
      {
        keyCommandMap.PrimaryKey = 0;
        keyCommandMap.PrimaryKeyString = "";
      }
    }

    public void ClearSecondaryKey(KeyboardCommand command)
    {
      if (keyCommandMaps.TryGetValue(command, out var keyCommandMap))
      {
        keyCommandMap.SecondaryKey = 0;
        keyCommandMap.SecondaryKeyString = "";
      }
    }

    public bool Save()
    {
      // A conflicting table is never written. When storage reports failure, the baseline is kept,
      // so IsDirty still reports the pending edits.
      if (IsValid())
      {
        var saved = storage.SaveKeyboardMapping(keyCommandMaps.Values.ToList());
        if (saved)
        {
          originalKeyCommandMaps = keyCommandMaps.CloneDictionaryCloningValues();
        }

        return saved;
      }

      return false;
    }

    public void RestoreDefaults()
    {
      // Only the working table is reset and the baseline is untouched, so IsDirty reports true
      // wherever the defaults differ from the last saved state.
      this.keyCommandMaps = defaultKeyCommandMaps.CloneDictionaryCloningValues();
    }

    public void RestoreOriginal()
    {
      this.keyCommandMaps = originalKeyCommandMaps.CloneDictionaryCloningValues();
    }

    public bool IsDirty()
    {
      // Each current entry is compared with the baseline through KeyCommandMap.Equals. A command
      // with no baseline entry counts as a change.
      foreach (var command in this.keyCommandMaps.Keys)
      {
        var ours = this.keyCommandMaps[command];
        if (!this.originalKeyCommandMaps.TryGetValue(command, out var theirs) || !ours.Equals(theirs))
        {
          return true;
        }
      }

      return false;
    }

    public bool CanReassignPrimaryKey(KeyboardCommand command)
    {
      // Same rule that SetPrimaryKey and ClearPrimaryKey check.
      return command != KeyboardCommand.FleeHastenMode;
    }

    public List<Keys> GetPrimaryKeys(KeyboardCommand command)
    {
      var keys = new List<Keys>();
      // An unknown command yields an empty list. Otherwise the stored code is narrowed to 16 bits
      // and split by ModifiedKeyToList.
      if (keyCommandMaps.TryGetValue(command, out var keyCommandMap))
      {
        keys = ((ushort) keyCommandMap.PrimaryKey).ModifiedKeyToList();
      }

      return keys;
    }

    private KeyCommandMap NewOrExistingMap(KeyboardCommand command)
    {
      if (!keyCommandMaps.TryGetValue(command, out var map))
      {
        map = new KeyCommandMap(command);
        keyCommandMaps.Add(command, map);
      }

      return map;
    }

    /// <summary>
    /// Every element but the last contributes only its ModifierBits, and the last element is ORed
    /// in as the base key. For {Control, Shift, A}, Control's and Shift's modifier bits are
    /// combined with the value of A.
    /// </summary>
    private static ushort ModifiedKeyFromKeyList(List<Keys> keys)
    {
      ushort result = 0;
      for (var i = 0; i < keys.Count - 1; ++i)
      {
        var key = keys[i];
        result |= key.ModifierBits();
      }

      result |= (ushort) keys.LastOrDefault();
      return result;
    }
  }
}
