/*
 * Declares a component contract that exposes its property collection, name, ID, master component
 * ID and runtime type through getter methods.
 */
using System;
namespace Valnoria.LightRidge.BusinessObjects
{
	/// <summary>Component Interface</summary>
	public interface IComponent
	{
		Valnoria.BusinessObjects.CustomCollection GetProperties();
		string GetName();
		string GetID();
        string GetMasterComponentID();
		System.Type GetObjectType();
    }
}
