/*
 * Abstract base over UpdateableUserControl that adds no members.
 */
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
 public abstract class MiddleClass : UpdateableUserControl
 {
 }
 
}
