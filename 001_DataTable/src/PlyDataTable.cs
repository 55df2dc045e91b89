/*
 * Holds an address name with its Len, plus a list of DetailData records. Each record is a UInt32
 * time with header and payload arrays that stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace DataTable
{
    public class PlyDataTable
    {
        public string Adr { get; set; }
        /// <summary>wLines</summary>
        public Int16 Len { get; set; }        //_line/n
        public List<DetailData> DetailTable { get; set; }

        public class DetailData
        {
            /// <summary>OLEです、なので8byteファイルにする時に8byte必要</summary>
            public UInt32 Tim { get; set; }  //wTime
            public byte[] DtHdr;
            public byte[] DtPtr;
        }

        public PlyDataTable() {
            DetailTable = new List<DetailData>();
        }
    }

}
