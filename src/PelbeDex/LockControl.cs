/*
 * Keeps an unlocked flag in memory that starts false and becomes true only when Unlock gets the
 * password held in application settings. A wrong entry leaves the flag as it was.
 */
using System;
using PelbeDex.Properties;

namespace PelbeDex
{
 public class LockControl
	{
	 protected bool _Unlocked;
	 public LockControl()
	 {
	  _Unlocked = false;
	 }
	 
	 public bool Unlocked()
	 {
	  return _Unlocked;
	 }
	 
	 public void Lock()
	 {
	  _Unlocked = false;
	 }
	 
	 public bool Unlock(string EnteredPassword)
	 {
	  if (string.Equals(EnteredPassword, Settings.Default.Password))
	  {
	   _Unlocked = true;
	  }
	  return _Unlocked;
	 }
	 
	 public void SetPassword(string NewPassword)
	 {
	  Settings.Default.Password = NewPassword;
	  Settings.Default.Save();
	 }
	 
	 public string GetPassword()
	 {
	  return Settings.Default.Password;
	 }
	}
}
