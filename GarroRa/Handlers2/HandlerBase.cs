/*
 * Gives derived handlers a byte upload: it asks the command bus for temporary upload info, puts
 * the data to that URL with its authorization, and returns the resulting file path.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Ioc;
using GarroRa.Commands.Apis.Common;
using GarroRa.Utils;
using System;
using AppContext = SyroRex.AppContext;

namespace GarroRa.Handlers2
{
    abstract class HandlerBase
    {
        IContainer _container;
        /// <summary>
        /// Every upload is named "cell.data"; only the length varies.
        /// </summary>
        protected string UploadData(byte[] data)
        {
            var commandSender = _container.GetObject<ICommandSender>();
            var uploadInfo = commandSender.SendAndGetResult(new GetTempFileUploadInfoCommand
            {
                FileName = "cell.data",
                FileLength = data.Length

            }, m => m.ReturnResult);

            QCloudUtils.Put(uploadInfo.PutUrl, uploadInfo.Authorization, data);
            return uploadInfo.FilePath;
        }

        public HandlerBase()
        {
            // AppContext.Container must already be set when a handler is constructed, since
            // UploadData uses this captured instance.
            _container = AppContext.Container;
        }
    }
}
