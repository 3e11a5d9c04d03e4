{"ret":"","is_success":"1","msg":""}
