/*
 * Opens a subkey of the current user's registry hive, either creating it or opening it writable,
 * and snapshots every non-null value it holds at that moment. Callers write name/value pairs with
 * changeEntries, can write the snapshot back with restoreOriginalEntries, and finish with
 * closeKey, which flushes and releases the handle. Every write goes through writeEntry, which
 * flushes after each value. Writing the snapshot back leaves in place any value names added since
 * it was taken.
 */
using System;
using Microsoft.Win32;
using System.Timers;
using System.Collections.Generic;

namespace MinoTia{
   public class RegistryEntry{
      public RegistryEntry(){}
      public RegistryEntry(string _key, object _value)
      {
         Key = _key;
         Value = _value;
      }
      
      public string Key { get; set; }
      public object Value { get; set; }
   }
   
   public class RegistryHelper{      
      private RegistryKey openedKey;
      private string registryKey;
      
      public RegistryHelper(string _registryKey)
      {
         originalEntries = new List<RegistryEntry>();
         registryKey = _registryKey;
         openKey(false);
      }
      
      /// <summary>
      /// The initializer runs before either constructor body, so the list already exists when
      /// openKey fills it.
      /// </summary>
      private List<RegistryEntry> originalEntries = new List<RegistryEntry>();
      
      public RegistryHelper(string _registryKey, bool _createKey)
      {
         registryKey = _registryKey;
         openKey(_createKey);
      }
      
      private void openKey(bool _createKey)
      {
         if (_createKey){
           this.openedKey = Registry.CurrentUser.CreateSubKey(this.registryKey);
         }
         else{
           // OpenSubKey yields null for a missing subkey, and readOriginalEntries then reads
           // nothing.
           this.openedKey = Registry.CurrentUser.OpenSubKey(this.registryKey, true); 
         }
         
         this.readOriginalEntries();
      }
      
      private void readOriginalEntries()
      {
         string[] valueNames = openedKey != null ? openedKey.GetValueNames() : null;
         
         if (valueNames != null && valueNames.Length > 0){
         	foreach (string valueName in valueNames){
         		object value = openedKey.GetValue(valueName);
         		
         		if (value != null){
         			originalEntries.Add(new RegistryEntry(valueName, value));
         		}
         	}
         }
      }
      
      public List<RegistryEntry> getOriginalEntries()
      {
      	// An empty snapshot is read again on each call, so values written after opening show up in
      	// it at that point.
      	if (originalEntries == null || originalEntries.Count == 0){
      		this.readOriginalEntries();
      	}
      	return originalEntries;
      }
      
      public bool changeEntries(List<RegistryEntry> _entries)
      {
      	bool success = false;
      	
      	if (_entries != null){
            if (_entries.Count > 0){
              // Entries are written in list order, so a later entry with the same Key overwrites
              // an earlier one.
              foreach (RegistryEntry entry in _entries){
                 this.writeEntry(entry);
              }
           }
        }
      	
      	return success;
      }
      
      public bool restoreOriginalEntries()
      {
      	bool success = false;
      	
      	foreach (RegistryEntry entry in originalEntries) {
         	bool result = this.writeEntry(entry);
         }       	
      	
      	return success;
      }
      
      private bool writeEntry(RegistryEntry _entry)
      {
      	bool success = false;
      	
      	if (_entry != null){
      		// A SetValue failure is caught and printed, so a caller's loop goes on to the next
      		// entry.
      		try{
	         	this.openedKey.SetValue(_entry.Key, _entry.Value);
	         }
	         catch(Exception e){
	         	Console.WriteLine(e.Message);
	         }
	         this.openedKey.Flush();
      		success = true;
      	}
      	
      	return success;
      }
      
      public bool closeKey()
      {
      	bool success = false;
      	
      	// Nulling the field makes a second call return false without touching the handle.
      	if (openedKey != null){
      		openedKey.Flush();
      		openedKey.Close();
      		openedKey = null;
      		success = true;
      	}
      	
      	return success;
      }
   }


}
