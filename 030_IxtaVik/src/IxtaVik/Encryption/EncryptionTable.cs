using System;

namespace IxtaVik.Encryption
{
    public class EncryptionTable
    {
        public Enum Table                   { get; set; }  //Имя таблицы в базе 
        public Enum[] Fields                { get; set; }  //Поля, которые шифруются
        public Enum ClientFID               { get; set; }  //Поле, по которому разделяются клиенты
    }
}
