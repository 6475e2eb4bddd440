using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.Models;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.Data.Albums;
using static uStorage.DB;
using static uPhoto.TR;

// A helper the handlers call that the first commit does not hold, written from its callers.

internal delegate List<DbPhysical> PhysicalItemsProvider();
