using System.Collections.Generic;
using uCoreServices.Interfaces;

namespace uPhoto.Controls.Clipboard
{
    /// <summary>
    /// Класс для работы с буфером обмена.
    /// </summary>
public class Clipboard
    {
        /// <summary>
        /// Определяет выполняемую операцию при вставке.
        /// </summary>
        public enum Operation
        {
            /// <summary>
            /// Нет выполняемой операции.
            /// </summary>
            None,
            /// <summary>
            /// Вырезание объекта.
            /// </summary>
            Cut,
            /// <summary>
            /// Копирование объекта.
            /// </summary>
            Copy,
        }

        /// <summary>
        /// Вставка объектов в буфер обмена.
        /// </summary>
        /// <param name="objects">Вставляемые объекты.</param>
        /// <param name="operation">Операция вставки.</param>
        /// <param name="location">Местоположение объектов.</param>
        public static void Insert(List<IThumbObject> objects, Clipboard.Operation operation, object location)
        {
            // Copies the list so later changes to the caller's selection do not alter what is
            // held; the items themselves are shared, not cloned.
            Objects = new List<IThumbObject>(objects);
            ClipOperation = operation;
            Location = location;
        }

        /// <summary>
        /// Очистка буфера обмена.
        /// </summary>
        public static void Clear()
        {
            // Resets all three fields together so no stale operation or location survives with an
            // empty item list.
            ClipOperation = Operation.None;
            // A fresh empty list rather than null, so readers of Objects never need a null check
            // after clearing.
            Objects = new List<IThumbObject>();
            Location = null;
        }

        /// <summary>
        /// Местоположение вставляемых объектов.
        /// </summary>
        public static object Location;

        /// <summary>
        /// Выполняемая операция над объектами.
        /// </summary>
        public static Operation ClipOperation = Operation.None;

        /// <summary>
        /// Хранит вставляемые объекты.
        /// </summary>
        public static List<IThumbObject> Objects = new List<IThumbObject>();
    }
}
