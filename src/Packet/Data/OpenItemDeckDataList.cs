/*
 * A typed list of OpenItemDeckData entries; the constructor leaves it empty.
 */
using System.Collections.Generic;

namespace Packet.Data
{
	public class OpenItemDeckDataList : List<OpenItemDeckData>
	{
        /// <summary>
        /// 생성자
        /// </summary>
        public OpenItemDeckDataList()
        {
        }
	}
}
