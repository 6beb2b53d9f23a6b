/*
 * Filters a set of alert messages against up to three prefix filters, one each for message type,
 * message text and time stamp. FilterData stores the filters and finds the first non-empty one. It
 * then tests every message held since construction against that column, and passes each hit to
 * CheckForOtherFilters, which requires each remaining non-empty filter to match as well. Matches
 * go into a new AlertMessages collection, and the source collection is not changed.
 */
#region System Usings
using System;
using System.Resources;
#endregion // System Usings

#region Platform Usings
using Valnoria.BusinessObjects;
using Valnoria.CCLibrary;
using Valnoria.CCLibrary.Controls;
#endregion // Platform Usings

namespace Valnoria.CCLibrary.Controls
{
    public class ListViewFilterManager
    {
        private AlertMessages _messages;
        /// <summary>
        /// Index of the first non-empty filter. FilterData sets it and CheckForOtherFilters reads
        /// it, so FilterData must run first.
        /// </summary>
        private int _firstFilterColumn;
        /// <summary>
        /// Filter texts by column: 0 is message type, 1 is message text, 2 is time stamp. An empty
        /// string means that column is not filtered.
        /// </summary>
        private String[] _filters;

        public ListViewFilterManager(AlertMessages messages)
        {
            _messages = messages;
        }

        /// <summary>
        /// Each field is lowercased before the prefix test, so a filter only matches when it is
        /// written in lower case. For example, {"w", "disk", ""} gives a first column of 0 and
        /// keeps the messages whose type name starts with "w" and whose text starts with "disk".
        /// </summary>
        public AlertMessages FilterData(String[] filters)
        {
            AlertMessages returnedMessages = new AlertMessages();
            _filters = filters;

            // Get First Filter Column only for reference
            for (int i = 0; i < _filters.Length; i++)
            {
                if (filters[i] != "")
                {
                    _firstFilterColumn = i;
                    break;
                }
            }

            // Returns null when all three filters are empty. An empty collection instead means
            // that filters were set but nothing matched.
            if (_filters[0] == "" && _filters[1] == "" && _filters[2] == "")
            {
                // No Filter Specified so return null
                return null;
            }

            bool matchGranted;

            // At least one message filter is specified, so start filtering process
            foreach (AlertMessage msg in _messages)
            {
                matchGranted = false;

                // Only the first filtered column is tested here; the other filters are left to
                // CheckForOtherFilters.
                switch (_firstFilterColumn)
                {
                    case 0:
                        // Message type
                        matchGranted = msg.MessgeTypeEnum.ToString().ToLower().StartsWith(filters[_firstFilterColumn]);
                        break;

                    case 1:
                        // Message text
                        matchGranted = msg.MsgText.ToLower().StartsWith(filters[_firstFilterColumn]);
                        break;

                    case 2:
                        // Time stamp
                        matchGranted = msg.TimeStamp.ToLower().StartsWith(filters[_firstFilterColumn]);
                        break;

                    default:
                        // Do nothing
                        break;
                }

                if (matchGranted == true)
                {
                    // Filtered data matches with current Alert, so add this to the returned message list
                    if (CheckForOtherFilters(msg))
                        returnedMessages.AddMessage(msg);
                } // if (matchGranted == true)

            } // foreach (AlertMessage msg in _messages)
            return returnedMessages;
        }


        /// <summary>
        /// Returns true only when every non-empty filter from _firstFilterColumn onward is a prefix
        /// of its lowercased field. The first column is tested again and gives the same result it
        /// gave in FilterData.
        /// </summary>
        private bool CheckForOtherFilters(AlertMessage msg)
        {
            // Get the next filter data
            bool returnValue = true;
            string filterData = string.Empty;

            for (int i = _firstFilterColumn; i < _filters.Length; i++)
            {
                filterData = _filters[i];
                if (filterData != "")
                {
                    switch (i)
                    {
                        case 0:
                            // Message type
                            returnValue = msg.MessgeTypeEnum.ToString().ToLower().StartsWith(filterData);
                            break;

                        case 1:
                            // Message text
                            returnValue = msg.MsgText.ToLower().StartsWith(filterData);
                            break;

                        case 2:
                            // Time stamp
                            returnValue = msg.TimeStamp.ToLower().StartsWith(filterData);
                            break;

                        default:
                            // Do nothing
                            break;
                    }

                    // Stops at the first failed filter; a pass moves on to the next column.
                    if (returnValue == false)
                        return returnValue;
                    else
                        continue;
                }
            }

            return returnValue;
        }
    }
}
