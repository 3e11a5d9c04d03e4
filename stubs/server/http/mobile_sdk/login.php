{"uid":"100002","is_success":"1","msg":""}
