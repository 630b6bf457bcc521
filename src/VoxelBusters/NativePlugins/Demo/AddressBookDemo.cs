/*
 * Declares the address-book demo as a subclass of NPDisabledFeatureDemo that holds only fields:
 * contact records, their pictures, a scroll view, a column width, a row height starting at 150 and
 * a contact limit starting at 50.
 */
using System;

using InvalidOperationException = System.InvalidOperationException;
using VoxelBusters.Utility;
using VoxelBusters.NativePlugins;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo
	{
		//Private Variables
		private float 										m_eachColumnWidth;
		private float										m_eachRowHeight = 150;
		private int											m_maxContactsToRender = 50;
		
		private AddressBookContact[]						m_contactsInfo;
		private UnityEngine.Texture[]						m_contactPictures;	
		private GUIScrollView								m_contactsScrollView;
	}
}
